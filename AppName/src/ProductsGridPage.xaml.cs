/*
 * Sets up a product grid page with a catalog view model and hides a tapped banner after animating
 * it away.
 */
using System.Threading.Tasks;
using AppName.Core;
using Xamarin.Forms;

namespace AppName
{
    public partial class ProductsGridPage : ContentPage
    {
        public ProductsGridPage()
        {
            InitializeComponent();

            // The name comes from the runtime type, so here it is "ProductsGridPage.xaml", and a
            // subclass would pass its own name.
            BindingContext = new ProductsCatalogViewModel($"{GetType().Name}.xaml");
        }

        async void OnBannerTapped(object sender, System.EventArgs e)
        {
            VisualElement banner = (VisualElement)sender;
            // Fade and shrink run at the same time over 250 ms, and the banner is hidden only once
            // both finish.
            await Task.WhenAll(banner.FadeTo(0, 250, Easing.CubicIn),
                               banner.ScaleTo(0, 250, Easing.CubicInOut));

            banner.IsVisible = false;
        }
    }
}
