/*
 * Code-behind for a compiled XAML dashboard page that builds its controls first, then binds them
 * to navigation data.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconsDashboardPage : ContentPage
    {
        public IconsDashboardPage()
        {
            InitializeComponent();

            // GetType() yields the runtime type, so this passes "IconsDashboardPage.xaml" unless
            // subclassed.
            BindingContext = new NavigationViewModel($"{GetType().Name}.xaml");
        }
    }
}
