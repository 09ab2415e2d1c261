/*
 * Builds the page from its XAML and binds it to a new EcommerceMainViewModel.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class EcommerceMainPage : ContentPage
    {
        public EcommerceMainPage()
        {
            InitializeComponent();
            BindingContext = new EcommerceMainViewModel();
        }
    }
}
