/*
 * A Xamarin.Forms page whose constructor builds its XAML-declared layout and binds a
 * MoviesMainViewModel created from the page's XAML file name. Nested loader classes supply the
 * content of data templates, one through the page's section template factory and one building the
 * featured header cell in code. Tapping the header pushes a featured page over the view model's
 * Featured value.
 */
using System;
using AppName.Core;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AppName
{
    public partial class MoviesMainPage : ContentPage
    {
        private ScrollView scrollView;
        private ScrollViewScrollBehavior scroll;

        public MoviesMainPage()
        {
            InitializeComponent();
            // For this class the argument is "MoviesMainPage.xaml"; a subclass would pass its own
            // type name instead.
            BindingContext = new MoviesMainViewModel($"{GetType().Name}.xaml");
        }

        private DataTemplate CreateMoviesSectionTemplate()
        {
            return new DataTemplate(() => new MoviesSectionTemplate());
        }

        // The header area opens the featured movies on the same view model, so both keep one position.
        async void OnFeatured(object sender, EventArgs e)
        {
            // The cast throws if BindingContext has been replaced by another type.
            await Navigation.PushAsync(new FeaturedMoviesPage(((MoviesMainViewModel)BindingContext).Featured));
        }

        private sealed class SectionTemplateLoader
        {
            internal object[] parentValues;
            internal MoviesMainPage root;

            /// <summary>
            /// Creates a fresh DataTemplate on every call, so each call yields a new
            /// MoviesSectionTemplate.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateMoviesSectionTemplate().CreateContent();
        }

        // A featured movie in the header: its backdrop with its name over it.
        private sealed class FeaturedMovieTemplateLoader
        {
            internal object[] parentValues;
            internal MoviesMainPage root;

            internal object LoadDataTemplate()
            {
                var backdrop = new CachedImage { Aspect = Aspect.AspectFill };
                backdrop.SetBinding(CachedImage.SourceProperty, "BackdropImage");
                // End alignment with a 50 bottom margin lifts the name slightly above the cell's
                // lower edge.
                var name = new Label { FontSize = 24, VerticalOptions = LayoutOptions.End, Margin = new Thickness(20, 0, 20, 50) };
                name.SetBinding(Label.TextProperty, "Name");
                // Dynamic, so the colour follows later changes to the resource.
                name.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
                // Both children share one cell; the name is added second so it is drawn over the
                // backdrop.
                return new Grid { Children = { backdrop, name } };
            }
        }
    }
}
