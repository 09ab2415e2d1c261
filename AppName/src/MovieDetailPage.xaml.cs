/*
 * Builds a movie detail page in code. The constructor sets the movie as binding context and binds
 * a cached backdrop, the labels and a genre tag panel to its properties, while the cast panel gets
 * a list of names directly. Three template properties create item views when the panels ask for
 * them. The text and colon templates get orientation-dependent font sizes and a translated colon
 * by running markup extensions through ProvideBinding. FindResource searches page resources before
 * application resources.
 */
using System.Linq;
using AppName.Core;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace AppName
{
    public partial class MovieDetailPage : ContentPage
    {
        /// <summary>
        /// The movie's backdrop, name, director, genres as tags, overview and cast names.
        /// </summary>
        public MovieDetailPage(FlowMovieData movie)
        {
            // A null movie leaves the title and binding context null, so the bindings have no
            // source and the cast panel gets no items instead of throwing.
            Title = movie?.Name;
            BindingContext = movie;
            SetDynamicResource(BackgroundColorProperty, "BasePageColor");

            var backdrop = new CachedImage { Aspect = Aspect.AspectFill, HeightRequest = 220 };
            backdrop.SetBinding(CachedImage.SourceProperty, nameof(FlowMovieData.BackdropImage));
            var name = new Label { FontSize = 24, FontAttributes = FontAttributes.Bold };
            name.SetBinding(Label.TextProperty, nameof(FlowMovieData.Name));
            var director = new Label { FontAttributes = FontAttributes.Italic };
            director.SetBinding(Label.TextProperty, nameof(FlowMovieData.Director));
            var genres = new WrapPanel { ItemTemplate = TagTemplate };
            genres.SetBinding(WrapPanel.ItemsSourceProperty, nameof(FlowMovieData.Genres));
            var overview = new Label();
            overview.SetBinding(Label.TextProperty, nameof(FlowMovieData.Overview));
            // The text template shows each item itself, so the cast is given as names.
            var cast = new WrapPanel { ItemTemplate = TextTemplate, ItemSeparatorTemplate = ColonTemplate, ItemsSource = movie?.Cast?.Select(c => c.Name).ToList() };

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children = { backdrop, new StackLayout { Padding = 20, Spacing = 10, Children = { name, director, genres, overview, cast } } }
                }
            };
        }

        /// <summary>
        /// Every read builds a new template. The converter is looked up each time a tag is created,
        /// and if the key is missing, the tag shows the genre text unconverted.
        /// </summary>
        private DataTemplate TagTemplate => new DataTemplate(() =>
        {
            var tag = new Tag();
            tag.SetBinding(Tag.TextProperty, new Binding(".", converter: FindResource("ToUpperConverter") as IValueConverter));
            return tag;
        });

        private DataTemplate TextTemplate => new DataTemplate(() =>
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center
            };
            label.SetBinding(Label.TextProperty, ".");
            // A fresh font size object is made per label, so no extension instance is shared
            // between bindings.
            label.SetBinding(Label.FontSizeProperty, ProvideBinding(CreateFontSize(), label, Label.FontSizeProperty));
            return label;
        });

        private DataTemplate ColonTemplate => new DataTemplate(() =>
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 6, 0)
            };
            // The right margin of 6 puts space after the colon and before the next cast name.
            label.SetBinding(Label.TextProperty, ProvideBinding(new TranslateExtension { Key = "StringColon" }, label, Label.TextProperty));
            label.SetBinding(Label.FontSizeProperty, ProvideBinding(CreateFontSize(), label, Label.FontSizeProperty));
            return label;
        });

        private static OnOrientationDouble CreateFontSize()
        {
            // The phone variants give 14 and the tablet variants 18, with 10 used otherwise.
            return new OnOrientationDouble
            {
                Default = 10,
                PortraitPhone = 14,
                LandscapePhone = 14,
                PortraitTablet = 18,
                LandscapeTablet = 18
            };
        }

        private BindingBase ProvideBinding(IMarkupExtension<Binding> extension, BindableObject target, BindableProperty property)
        {
            var services = new XamlServiceProvider();
            // The label is the target object and the page is the root that the extension can
            // reach, with an empty name scope.
            services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { target, this }, property, new NameScope()));
            return extension.ProvideValue(services);
        }

        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            // Application.Current is checked first because it can be null when no application is
            // running.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
