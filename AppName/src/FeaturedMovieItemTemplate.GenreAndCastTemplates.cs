/*
 * Builds, in code, two item templates: one shows each bound item value itself as an upper-cased,
 * translucent tag, and the other shows each item's Name as a label. Each template wraps a factory
 * lambda, so its body runs once for every item view created. Both templates size their text with
 * an orientation- and idiom-dependent binding.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    /// <summary>
    /// Featured Movie Item
    /// </summary>
    [XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class FeaturedMovieItemTemplate : ContentView
    {
        /// <summary>
        /// Looks in this view's own resources first, then in the application's, and yields null if
        /// neither has the key. If the local dictionary holds the key with a value that is not an
        /// IValueConverter, null comes back without the application being consulted.
        /// </summary>
        private IValueConverter ToUpperConverter
        {
            get
            {
                object converter = null;
                if (Resources != null && Resources.TryGetValue("ToUpperConverter", out converter))
                {
                    return converter as IValueConverter;
                }

                if (Application.Current != null && Application.Current.Resources != null)
                {
                    Application.Current.Resources.TryGetValue("ToUpperConverter", out converter);
                }

                return converter as IValueConverter;
            }
        }

        private DataTemplate CreateTagTemplate()
        {
            // The lambda runs for every tag created, so ToUpperConverter is looked up again for
            // each one.
            return new DataTemplate(() =>
            {
                var tag = new Tag
                {
                    Margin = new Thickness(4, 0),
                    VerticalOptions = LayoutOptions.Center
                };
                tag.SetDynamicResource(Tag.TextColorProperty, "OverImageTextColor");
                // The fourth component is alpha, giving a translucent black backing.
                tag.BackgroundColor = new Color(0, 0, 0, 0.2666666805744171);
                tag.SetValue(Tag.CornerRadiusProperty, 6d);
                tag.Padding = new Thickness(6);
                // A value of -1 leaves the height unset, so the tag sizes to its text.
                tag.HeightRequest = -1;
                // "." binds the whole item. If ToUpperConverter is null, the text shows unchanged.
                tag.SetBinding(Tag.TextProperty, new Binding(".", converter: ToUpperConverter));

                IMarkupExtension<Binding> fontSize = new OnOrientationDouble
                {
                    Default = 10,
                    PortraitPhone = 10,
                    LandscapePhone = 10,
                    PortraitTablet = 16,
                    LandscapeTablet = 16
                };
                // ProvideValue returns a binding that picks the size by device and orientation: 16
                // on a tablet in either orientation, 10 on a phone.
                tag.SetBinding(Tag.FontSizeProperty, fontSize.ProvideValue(null));

                return tag;
            });
        }

        /// <summary>
        /// Static because, unlike the tag template, it reads no resources from the view.
        /// </summary>
        private static DataTemplate CreateNameTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, "Name");
                // A dynamic resource makes the colour follow later changes to that resource.
                label.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");

                IMarkupExtension<Binding> fontSize = new OnOrientationDouble
                {
                    Default = 10,
                    PortraitPhone = 12,
                    LandscapePhone = 12,
                    PortraitTablet = 18,
                    LandscapeTablet = 18
                };
                label.SetBinding(Label.FontSizeProperty, fontSize.ProvideValue(null));

                return label;
            });
        }
    }
}
