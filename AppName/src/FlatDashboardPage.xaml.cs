/*
 * Code-behind for a compiled XAML dashboard page that builds its UI, then binds a navigation view
 * model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlatDashboardPage : ContentPage
    {
        public FlatDashboardPage()
        {
            InitializeComponent();

            // The argument is the runtime type name plus ".xaml", here "FlatDashboardPage.xaml".
            BindingContext = new NavigationViewModel($"{GetType().Name}.xaml");
        }
    }
}
