/*
 * Loads the menu's XAML layout, then binds a view model given this page's navigation and the
 * caller's page callback.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class MainMenuPage : ContentPage
    {
        public MainMenuPage(System.Action<Page> openPageAsRoot)
        {
            InitializeComponent();

            BindingContext = new MainMenuViewModel(Navigation, openPageAsRoot);
        }
    }
}
