/*
 * Creates the XAML-compiled page and binds it to a NavigationViewModel named after its XAML file.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagesDashboardPage : ContentPage
    {
        public ImagesDashboardPage()
        {
            InitializeComponent();

            // Here the argument is "ImagesDashboardPage.xaml".
            BindingContext = new NavigationViewModel(GetType().Name + ".xaml");
        }
    }
}
