/*
 * Shows a product catalog page whose banner, when tapped, fades and shrinks over 250 ms and is
 * then hidden.
 */
using AppName.Core;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AppName
{
	public partial class ProductsGridVariantPage : ContentPage
	{
		public ProductsGridVariantPage()
		{
			InitializeComponent();
            // The view model gets the runtime type name plus ".xaml", here
            // "ProductsGridVariantPage.xaml".
            BindingContext = new ProductsCatalogViewModel(this.GetType().Name + ".xaml");
		}

		async void OnBannerTapped(object sender, EventArgs e)
        {
            var bannerInfo = (VisualElement)sender;
            // Both animations run at once, and the banner is hidden only after both finish.
            await Task.WhenAll(bannerInfo.FadeTo(0, 250, Easing.CubicIn),
                               bannerInfo.ScaleTo(0, 250, Easing.CubicInOut));
            bannerInfo.IsVisible = false; // Remove that element from view
        }
    }
}
