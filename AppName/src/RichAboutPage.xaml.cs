/*
 * Xamarin.Forms page whose content is built from its XAML markup.
 */
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class RichAboutPage : ContentPage
    {
        public RichAboutPage()
        {
            // Creates the XAML-declared controls.
            InitializeComponent();
        }
    }
}
