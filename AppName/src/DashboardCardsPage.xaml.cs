/*
 * Page code-behind that loads its compiled XAML layout, then attaches a view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardCardsPage : ContentPage
    {
        public DashboardCardsPage()
        {
            InitializeComponent();
            // Each new page creates its own view model, so pages share no state.
            this.BindingContext = new DashboardCardsViewModel();
        }
    }
}
