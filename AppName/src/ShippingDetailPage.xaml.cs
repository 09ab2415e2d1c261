/*
 * Builds the page from its XAML, then binds it to a new view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class ShippingDetailPage : ContentPage
    {
        public ShippingDetailPage()
        {
            InitializeComponent();

            // Each page instance gets its own view model.
            BindingContext = new ShippingDetailViewModel();
        }
    }
}
