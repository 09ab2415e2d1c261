/*
 * Code-behind for a Xamarin.Forms page whose content is declared in build-time compiled XAML.
 */
using AppName.Core;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class GenericAboutPage : ContentPage
    {
        public GenericAboutPage()
        {
            // Builds the XAML-declared controls, so any named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
