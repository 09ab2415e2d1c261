/*
 * Card view that, when tapped, pushes a product detail page for the tapped element's bound product
 * data onto its navigation stack.
 */
using System;
using FFImageLoading.Forms;
using AppName.Core;
using Xamarin.Forms;

namespace AppName
{
	public partial class RelatedProductCardItemTemplate : Xamarin.Forms.ContentView
	{
		public RelatedProductCardItemTemplate()
		{
			InitializeComponent();
		}

		async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
		{
			// The product comes from the sender's binding context; a context that is not
			// FlowProductData is passed on as null.
			var productDetailPage = new ProductDetailPage(((BindableObject)sender).BindingContext as FlowProductData);
			await Navigation.PushAsync(productDetailPage);
		}
	}
}
