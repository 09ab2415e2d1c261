/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [Xamarin.Forms.Xaml.XamlFilePath("Views\\Theme\\CustomSettingsPage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomSettingsPage : global::Xamarin.Forms.ContentPage
    {
        public CustomSettingsPage()
        {
            // Builds the controls declared in the XAML; without this call the page shows nothing.
            this.InitializeComponent();
        }
    }
}
