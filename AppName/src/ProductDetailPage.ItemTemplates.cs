/*
 * Builds the views for three kinds of items on the product detail page: a color choice, a review
 * and a product card. The color template binds its frames to each item's Color property, the
 * review template wraps its view in a ViewCell, and the product card template is built from its
 * type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Forms;
using FFImageLoading;
using Xamanimation;

using AppName.Core;
using GalaSoft.MvvmLight.Command;
using FFImageLoading.Transformations;

namespace AppName
{
    public partial class ProductDetailPage : ContentPage
    {
	    DataTemplate colorItemTemplate =
		    new DataTemplate(() =>
		    {
			    // The corner radius of 10 is half the 20 by 20 size, so the swatch draws as a
			    // circle.
			    var swatch = new Frame
			    {
				    Padding = new Thickness(0),
				    WidthRequest = 20,
				    HeightRequest = 20,
				    VerticalOptions = LayoutOptions.Center,
				    HorizontalOptions = LayoutOptions.Center,
				    CornerRadius = 10f,
				    HasShadow = false
			    };
			    swatch.SetBinding(Frame.OutlineColorProperty, "Color");
			    // Outline and fill share the bound color, so the circle shows no separate border.
			    swatch.SetBinding(VisualElement.BackgroundColorProperty, "Color");

			    var frame = new Frame
			    {
				    Padding = new Thickness(6),
				    VerticalOptions = LayoutOptions.Center,
				    CornerRadius = 16f,
				    HasShadow = false
			    };
			    frame.SetBinding(Frame.OutlineColorProperty, "Color");
			    // A dynamic resource lets the background follow later changes to the
			    // TranslucidWhite resource.
			    frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "TranslucidWhite");
			    frame.Content = swatch;
			    return frame;
		    });

	    DataTemplate reviewItemTemplate =
		    new DataTemplate(() => new ViewCell { View = new ReviewItemTemplate() });

	    DataTemplate productCardItemTemplate =
		    new DataTemplate(typeof(ProductCardItemTemplate));
    }
}
