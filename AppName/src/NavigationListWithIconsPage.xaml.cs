/*
 * Xamarin.Forms page that builds its XAML layout, then binds to a NavigationViewModel.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class NavigationListWithIconsPage : ContentPage
    {
        public NavigationListWithIconsPage()
        {
            InitializeComponent();

            // GetType().Name yields the runtime class name, so this passes
            // "NavigationListWithIconsPage.xaml".
            BindingContext = new NavigationViewModel($"{GetType().Name}.xaml");
        }
    }
}
