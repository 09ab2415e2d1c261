/*
 * Xamarin.Forms page that builds its XAML layout, then binds to a NavigationViewModel keyed by its
 * own XAML file name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationCardsDescriptionListPage : ContentPage
    {
        public NavigationCardsDescriptionListPage()
        {
            InitializeComponent();
            // The view model receives "NavigationCardsDescriptionListPage.xaml", so renaming this
            // class changes the key.
            this.BindingContext = new NavigationViewModel(GetType().Name + ".xaml");
        }
    }
}
