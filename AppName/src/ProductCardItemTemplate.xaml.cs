/*
 * Card view that opens a detail page for the product bound to whichever element is tapped.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class ProductCardItemTemplate : ContentView
    {
        public ProductCardItemTemplate()
        {
            InitializeComponent();
        }

        async void OnTapGestureRecognizerTapped(object sender, System.EventArgs args)
        {
            // The tapped element's binding context becomes the product, so the card's data reaches
            // the pushed page.
            await Navigation.PushAsync(new ProductDetailPage((sender as BindableObject).BindingContext as FlowProductData));
        }
    }
}
