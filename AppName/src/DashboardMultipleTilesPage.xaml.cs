/*
 * Loads the page's compiled XAML layout, then binds it to a new dashboard view model.
 */
using Xamarin.Forms;
using Xamanimation;
using Xamarin.Forms.Xaml;
using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardMultipleTilesPage : ContentPage
    {
        public DashboardMultipleTilesPage()
        {
            InitializeComponent();

            // Each page instance gets its own view model.
            BindingContext = new DashboardMultipleTilesViewModel();
        }
    }
}
