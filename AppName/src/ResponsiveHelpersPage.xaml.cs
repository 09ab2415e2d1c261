/*
 * Code-behind for a Xamarin.Forms page whose content is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class ResponsiveHelpersPage : ContentPage
    {
        public ResponsiveHelpersPage()
        {
            // Builds the XAML-declared content; run it before touching named elements.
            InitializeComponent();
        }
    }
}
