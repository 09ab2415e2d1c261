using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace AppName
{
    public partial class FeaturedMovieItemTemplate : ContentView
    {
        private sealed partial class FirstPageTemplateLoader
        {
            /// <summary>
            /// Builds a fresh visual tree on every call, so each item gets its own controls, tap
            /// handler and running pulse loop.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var outerGrid = new Grid();

                var contentGrid = new Grid();
                // Children bind against the item's Value, so Name, Director and PosterImage are
                // read from that object, not from the item itself.
                contentGrid.SetBinding(BindableObject.BindingContextProperty, "Value");
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // Rows: header sized to its content, poster taking the remaining space, and a
                // fixed 75-unit strip for the next icon.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(75) });

                // Title and director
                var headerStack = new StackLayout
                {
                    Margin = new Thickness(0, 70, 0, 20)
                };
                Grid.SetRow(headerStack, 0);

                var titleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 24
                };
                titleLabel.SetBinding(Label.TextProperty, "Name");
                // A dynamic resource follows theme changes at runtime, unlike the static lookups
                // below.
                titleLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
                titleLabel.Style = (Style)FindStaticResource("LabelBoldStyle");
                headerStack.Children.Add(titleLabel);

                var directorLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Italic
                };
                directorLabel.SetBinding(Label.TextProperty, "Director");
                directorLabel.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
                headerStack.Children.Add(directorLabel);

                contentGrid.Children.Add(headerStack);

                // Poster
                var posterGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetRow(posterGrid, 1);
                posterGrid.Style = (Style)FindStaticResource("BlurredShadow");

                var posterImage = new CachedImage
                {
                    HeightRequest = 380,
                    WidthRequest = 250
                };
                posterImage.SetValue(AppName.Core.Effects.CornerRadiusProperty, 4d);
                posterImage.SetBinding(CachedImage.SourceProperty, "PosterImage");
                // AspectFill crops the poster to fill the fixed 250 by 380 frame instead of
                // letterboxing it.
                posterImage.Aspect = Aspect.AspectFill;
                posterGrid.Children.Add(posterImage);

                contentGrid.Children.Add(posterGrid);

                // Next icon
                var nextIcon = new Label
                {
                    Text = "\uE93B"
                };
                nextIcon.FontFamily = (string)FindStaticResource("IconsFontFamily");
                Grid.SetRow(nextIcon, 2);
                nextIcon.HorizontalOptions = LayoutOptions.Center;
                nextIcon.VerticalOptions = LayoutOptions.Center;
                nextIcon.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
                nextIcon.FontSize = 30;
                nextIcon.Margin = new Thickness(0, 0, 10, 5);

                var nextIconTapGestureRecognizer = new TapGestureRecognizer();
                // Every item's icon routes taps to the same root handler.
                nextIconTapGestureRecognizer.Tapped += root.OnMoveToSecond;
                nextIcon.GestureRecognizers.Add(nextIconTapGestureRecognizer);

                var loop = new AppName.Core.PulseLoop();
                // The pulse starts running as soon as the behavior is attached, with no trigger
                // needed.
                loop.SetValue(AppName.Core.LoopBehaviorBase.IsRunningProperty, true);
                nextIcon.Behaviors.Add(loop);

                contentGrid.Children.Add(nextIcon);

                outerGrid.Children.Add(contentGrid);
                return outerGrid;
            }

            /// <summary>
            /// Looks up a resource by key the way a XAML StaticResource would: first in the
            /// resources of the elements in parentValues, in their enumeration order, then in the
            /// application resources. The first match wins, so a key defined on a closer element
            /// hides the same key defined higher up.
            /// </summary>
            private object FindStaticResource(string key)
            {
                foreach (var element in parentValues.OfType<VisualElement>())
                {
                    if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }

                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                    return applicationValue;

                // A missing key is an error here rather than a null, so a misspelled style or font
                // key fails when the template is built instead of rendering silently unstyled.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
