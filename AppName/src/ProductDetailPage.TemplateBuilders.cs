using AppName.Core;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
namespace AppName
{
	/// <summary>
	/// A content page that shows the selected product.
	/// </summary>
	public partial class ProductDetailPage : ContentPage
	{
		/// <summary>
		/// Template with an unchecked and a checked state for showing more or fewer comments.
		/// </summary>
		DataTemplate CreateCommentsToggleTemplate()
		{
			// The factory runs once per templated item, so each container gets its own name scope
			// and the names "Unchecked" and "Checked" never clash between instances.
			return new DataTemplate(() =>
			{
				var container = new Grid();
				var nameScope = new NameScope();
				NameScope.SetNameScope(container, nameScope);

				var uncheckedGrid = new Grid { BackgroundColor = Color.Transparent };
				((INameScope)nameScope).RegisterName("Unchecked", uncheckedGrid);
				if (uncheckedGrid.StyleId == null)
				{
					uncheckedGrid.StyleId = "Unchecked";
				}

				var checkedGrid = new Grid { BackgroundColor = Color.Transparent };
				((INameScope)nameScope).RegisterName("Checked", checkedGrid);
				if (checkedGrid.StyleId == null)
				{
					checkedGrid.StyleId = "Checked";
				}

				uncheckedGrid.Children.Add(CreateCommentsButton("SeeMoreComments"));
				container.Children.Add(uncheckedGrid);

				checkedGrid.Children.Add(CreateCommentsButton("SeeLessComments"));
				// Added after the unchecked grid, so the checked grid lies above it in the same
				// cell.
				container.Children.Add(checkedGrid);

				return container;
			});
		}

		/// <summary>
		/// Creates an outlined button whose text is the translation of the given key.
		/// </summary>
		Button CreateCommentsButton(string textKey)
		{
			// InputTransparent lets taps pass through to the element hosting the template rather
			// than the button.
			var button = new Button
			{
				InputTransparent = true,
				Padding = new Thickness(30d, 0d),
				WidthRequest = 210d,
				HorizontalOptions = LayoutOptions.Center,
				Style = FindStyle("OutlineButtonStyle")
			};
			var translation = new TranslateExtension { Key = textKey };
			var textBinding = ((IMarkupExtension<Binding>)translation).ProvideValue(null);
			button.SetBinding(Button.TextProperty, textBinding);
			return button;
		}

		/// <summary>
		/// Template for a product picture.
		/// </summary>
		DataTemplate CreateProductImageTemplate()
		{
			return new DataTemplate(() =>
			{
				var image = new CachedImage
				{
					FadeAnimationEnabled = true,
					Aspect = Aspect.AspectFill
				};
				image.SetBinding(CachedImage.SourceProperty, ".");
				return image;
			});
		}

		/// <summary>
		/// Template for a round colour swatch.
		/// </summary>
		DataTemplate CreateColorTemplate()
		{
			return new DataTemplate(() =>
			{
				// CornerRadius 16 is half the 32 width and height, which makes the frame a circle.
				var swatch = new Frame
				{
					Padding = new Thickness(0d),
					CornerRadius = 16f,
					WidthRequest = 32d,
					HeightRequest = 32d,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					HasShadow = false
				};
				swatch.SetBinding(VisualElement.BackgroundColorProperty, "Color");
				// The outline takes the fill colour, so no separate border shows.
				swatch.SetBinding(Frame.OutlineColorProperty, "Color");
				return swatch;
			});
		}

		/// <summary>
		/// Looks up a style in the page resources first, then in the application resources.
		/// </summary>
		Style FindStyle(string key)
		{
			object value;
			// Page resources win over application ones. A missing key or a non-Style value yields
			// null.
			if (Resources != null && Resources.TryGetValue(key, out value))
			{
				return value as Style;
			}
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value as Style;
			}
			return null;
		}
	}
}
