/*
 * Code-behind for a Xamarin.Forms page that only loads its XAML layout.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            // Builds the XAML-declared controls, which exist only after this call.
            InitializeComponent();
        }
    }
}
