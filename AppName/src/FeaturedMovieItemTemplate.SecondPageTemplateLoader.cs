/*
 * Builds in code the visual tree for one item of a featured-movie view. The tree is a grid whose
 * BindingContext is the item's Value. Its top row holds a grayscale backdrop under a dark gradient
 * and a trailer button. Below come an overview text block, a rating ring beside genre chips, and a
 * wrapped cast list. LoadDataTemplate reads resources both from the application and from the root
 * field's Resources, so root must be assigned before the first call; it is also handed on to the
 * genre loader.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace AppName
{
	public partial class FeaturedMovieItemTemplate : ContentView
	{
		private sealed partial class SecondPageTemplateLoader
		{
			/// <summary>
			/// Each call creates a fresh tree with its own NameScope, so the registered names
			/// "Play" and "overviewFooter" never clash between items built from the same
			/// DataTemplate.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var templateRoot = new Grid();
				var nameScope = new NameScope();
				NameScope.SetNameScope(templateRoot, nameScope);

				// The fixed 120-unit row and the Auto overview row are sized first, and the two
				// star rows split what is left 70:30. For example, with 600 units of height and an
				// overview of 130, 350 remain: the image gets 245 and the cast row 105.
				var contentGrid = new Grid
				{
					RowSpacing = 0,
					RowDefinitions =
					{
						new RowDefinition { Height = new GridLength(70, GridUnitType.Star) },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = new GridLength(120) },
						new RowDefinition { Height = new GridLength(30, GridUnitType.Star) }
					}
				};
				// All bindings below resolve against the item's Value rather than the item itself,
				// so paths like "BackdropImage", "Rating" and "Cast" must exist on that object.
				contentGrid.SetBinding(BindableObject.BindingContextProperty, "Value");

				var imageGrid = new Grid();
				Grid.SetRow(imageGrid, 0);

				var backdrop = new CachedImage
				{
					Aspect = Aspect.AspectFill,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				backdrop.SetBinding(CachedImage.SourceProperty, "BackdropImage");
				// The transformation is applied by the image library to the loaded bitmap, so
				// every backdrop shows without colour whatever the source image is.
				backdrop.Transformations.Add(new GrayscaleTransformation());
				imageGrid.Children.Add(backdrop);

				var gradient = new Core.LinearGradient
				{
					Angle = 45,
					Colors =
					{
						new Core.GradientColor
						{
							// Stops run from fully transparent at position 0 to solid black at 1
							// along a 45-degree angle; the BoxView's 0.75 opacity then further
							// lightens the whole gradient.
							Color = Color.FromRgba(0, 0, 0, 0),
							Position = 0,
						},
						new Core.GradientColor
						{
							Color = Color.FromRgba(0, 0, 0, 0.8),
							Position = 0.5,
						},
						new Core.GradientColor
						{
							Color = Color.FromRgba(0, 0, 0, 0.8666666746139526),
							Position = 0.75,
						},
						new Core.GradientColor
						{
							Color = Color.Black,
							Position = 1,
						}
					}
				};

				var overlay = new BoxView
				{
					InputTransparent = true,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Opacity = 0.75
				};
				// InputTransparent keeps this full-size overlay from swallowing touches meant for
				// the elements behind it.
				overlay.SetValue(Core.Effects.BackgroundGradientProperty, gradient);
				imageGrid.Children.Add(overlay);

				var playButton = new Button
				{
					StyleId = "Play",
					Margin = new Thickness(0, 10, 0, 0),
					WidthRequest = 120,
					HeightRequest = 40,
					CornerRadius = 20,
					Text = "Watch trailer",
					FontSize = 15,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					Style = (Style)App.Current.Resources["OutlineButtonStyle"]
				};
				((INameScope)nameScope).RegisterName("Play", playButton);
				// Dynamic resources are looked up by key and re-applied if the resource changes at
				// runtime, unlike the static Style lookups above.
				playButton.SetDynamicResource(Button.BorderColorProperty, "OverImageTextColor");
				playButton.SetDynamicResource(Button.TextColorProperty, "OverImageTextColor");
				// Binding to "." gives the button the inherited Value object as its own
				// BindingContext, which the video behavior reads through the button.
				playButton.SetBinding(BindableObject.BindingContextProperty, ".");

				// Both templates are cast straight from root.Resources, so a missing key or a
				// non-ControlTemplate entry throws while the item is built.
				var videoBehavior = new Core.FullScreenVideoBehavior
				{
					SkinTemplate = (ControlTemplate)root.Resources["VideoPlayerSkin"],
					ErrorTemplate = (ControlTemplate)root.Resources["VideoPlayerErrorSkin"]
				};
				// The source is set to the button explicitly because a behavior does not receive
				// its host's BindingContext on its own.
				videoBehavior.SetBinding(Core.FullScreenVideoBehavior.SourceProperty, new Binding
				{
					Source = playButton,
					Path = "BindingContext.TrailerVideo"
				});
				playButton.Behaviors.Add(videoBehavior);
				imageGrid.Children.Add(playButton);

				contentGrid.Children.Add(imageGrid);

				var overviewFooter = new StackLayout
				{
					StyleId = "overviewFooter",
					Padding = new Thickness(32, 20),
					Style = (Style)App.Current.Resources["ResponsiveLandscapeMarginStyle"]
				};
				((INameScope)nameScope).RegisterName("overviewFooter", overviewFooter);
				Grid.SetRow(overviewFooter, 1);

				var overviewTitle = new Label
				{
					Text = "Overview",
					FontSize = 22,
					Style = (Style)App.Current.Resources["LabelBoldStyle"]
				};
				overviewTitle.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
				overviewFooter.Children.Add(overviewTitle);

				var overviewText = new Label
				{
					FontSize = 14
				};
				overviewText.SetBinding(Label.TextProperty, "Overview");
				overviewText.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
				overviewFooter.Children.Add(overviewText);

				contentGrid.Children.Add(overviewFooter);

				var ratingBackground = new BoxView
				{
					BackgroundColor = Color.FromRgba(0, 0, 0, 0.13333334028720856)
				};
				// Shares row 2 with ratingGrid and is added first, so it paints as a tinted band
				// behind the ring and genres.
				Grid.SetRow(ratingBackground, 2);
				contentGrid.Children.Add(ratingBackground);

				var ratingGrid = new Grid
				{
					Padding = new Thickness(32, 0),
					HorizontalOptions = LayoutOptions.Center,
					HeightRequest = 120,
					ColumnSpacing = 8,
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Star }
					}
				};
				Grid.SetRow(ratingGrid, 2);

				var ratingChart = new RingChart
				{
					IsAnimated = true,
					RingChartValueLabelFontSize = 16,
					WidthRequest = 78,
					HeightRequest = 78,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetRow(ratingChart, 0);
				// Column 0 is Auto width, so the 78-unit chart keeps its size and the genre panel
				// takes the remaining star width.
				Grid.SetColumn(ratingChart, 0);
				ratingChart.SetBinding(RingChart.ValueProperty, "Rating");
				ratingChart.SetDynamicResource(RingChart.ValueColorProperty, "OkColor");
				ratingChart.SetBinding(RingChart.RingChartValueLabelProperty, "RatingLabel");
				ratingChart.SetDynamicResource(RingChart.RingChartTextColorProperty, "OverImageTextColor");
				ratingGrid.Children.Add(ratingChart);

				var genresPanel = new Core.WrapPanel
				{
					VerticalOptions = LayoutOptions.Center,
					ItemTemplate = new DataTemplate(new GenreTemplateLoader { root = root }.LoadDataTemplate)
				};
				Grid.SetColumn(genresPanel, 1);
				// Each genre gets a visual from GenreTemplateLoader, which receives root so it can
				// reach the same resources.
				genresPanel.SetBinding(Core.WrapPanel.ItemsSourceProperty, "Genres");
				ratingGrid.Children.Add(genresPanel);

				contentGrid.Children.Add(ratingGrid);

				var castPanel = new Core.WrapPanel
				{
					Padding = new Thickness(32, 10, 20, 10),
					VerticalOptions = LayoutOptions.Center,
					Style = (Style)App.Current.Resources["ResponsiveLandscapeMarginStyle"],
					ItemTemplate = new DataTemplate(new CastTemplateLoader().LoadDataTemplate),
					ItemSeparatorTemplate = new DataTemplate(new CastSeparatorTemplateLoader().LoadDataTemplate)
				};
				Grid.SetRow(castPanel, 3);
				castPanel.SetBinding(Core.WrapPanel.ItemsSourceProperty, "Cast");

				var castLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					Text = "CAST:  ",
					Style = (Style)App.Current.Resources["LabelBoldStyle"]
				};
				castLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
				// OnOrientationDouble yields a Binding here, giving a cast label size of 12 on
				// phones, 18 on tablets and 10 otherwise.
				castLabel.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<Binding>)new Core.OnOrientationDouble
				{
					Default = 10,
					PortraitPhone = 12,
					LandscapePhone = 12,
					PortraitTablet = 18,
					LandscapeTablet = 18,
				}).ProvideValue(null));
				castPanel.Children.Add(castLabel);

				contentGrid.Children.Add(castPanel);

				templateRoot.Children.Add(contentGrid);
				// The outer grid carries the name scope; the content grid inside it carries the
				// Value binding.
				return templateRoot;
			}
		}
	}
}
