using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A highlighted product in the e-commerce carousel: its picture with its name over it.
    /// </summary>
    public class ProductGalleryItemTemplate : ContentView
    {
        public ProductGalleryItemTemplate()
        {
            var image = new CachedImage { Aspect = Aspect.AspectFill };
            image.SetBinding(CachedImage.SourceProperty, nameof(ProductData.Image));
            var name = new Label { FontSize = 22, Margin = 20, VerticalOptions = LayoutOptions.End };
            name.SetBinding(Label.TextProperty, nameof(ProductData.Name));
            name.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");
            Content = new Grid { Children = { image, name } };
        }
    }

    /// <summary>
    /// One product of the catalogue: picture, maker, name, price, rating and description.
    /// </summary>
    public class ProductItemViewPage : ContentPage
    {
        public ProductItemViewPage(ProductData product)
        {
            BindingContext = product;
            Title = product?.Name;
            SetDynamicResource(BackgroundColorProperty, "BasePageColor");
            var image = new CachedImage { Aspect = Aspect.AspectFill, HeightRequest = 300 };
            image.SetBinding(CachedImage.SourceProperty, nameof(ProductData.Image));
            var rating = new Rating();
            rating.SetBinding(Rating.MaxProperty, nameof(ProductData.RatingMax));
            rating.SetBinding(Rating.ValueProperty, nameof(ProductData.RatingValue));
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        image,
                        new StackLayout
                        {
                            Padding = 20,
                            Children =
                            {
                                Text(nameof(ProductData.Manufacturer), 11, "BY {0}"),
                                Text(nameof(ProductData.Name), 24),
                                Text(nameof(ProductData.Price), 20, "$ {0:0.##}"),
                                rating,
                                Text(nameof(ProductData.Description), 16)
                            }
                        }
                    }
                }
            };
        }

        static Label Text(string path, double size, string format = null)
        {
            var label = new Label { FontSize = size };
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
            label.SetDynamicResource(Label.TextColorProperty, "BaseTextColor");
            return label;
        }
    }

    /// <summary>
    /// The item of a list at the index given as parameter, or null past its end.
    /// </summary>
    public class ItemAtConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
            return value is IList list && index >= 0 && index < list.Count ? list[index] : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// The GitHub page of a file (github.com/owner/repo/blob/branch/path) as the address of its raw
    /// content; any other source is left as it is.
    /// </summary>
    public class GitHubAssetToRawConverter : IValueConverter
    {
        static readonly Regex BlobPage = new Regex(@"^https?://github\.com/([^/]+/[^/]+)/blob/");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string url ? BlobPage.Replace(url, "https://raw.githubusercontent.com/$1/") : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Line measures of the product description, from a parameter such as "Font:Label:Size=Medium; Lines=3":
    /// a line is the named font size of a Label plus a fixed leading.
    /// </summary>
    public abstract class ProductDetailTextConverter : IValueConverter
    {
        const double Leading = 6;

        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        protected static double FontSize(object parameter) =>
            Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), Setting(parameter, "Size") ?? nameof(NamedSize.Default)), typeof(Label));

        protected static double LinePitch(object parameter) => FontSize(parameter) + Leading;

        protected static string Setting(object parameter, string name) =>
            (parameter as string)?.Split(';').Select(s => s.Split('=')).Where(s => s.Length == 2 && s[0].Trim().Split(':').Last() == name)
                .Select(s => s[1].Trim()).FirstOrDefault();
    }

    /// <summary>
    /// The height of the given number of lines; none for an empty text.
    /// </summary>
    public class HeightProductDetailConverter : ProductDetailTextConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            new GridLength(string.IsNullOrEmpty(value as string) ? 0 : LinePitch(parameter) * int.Parse(Setting(parameter, "Lines") ?? "1", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The line height as the multiple of the font size that Label.LineHeight takes.
    /// </summary>
    public class ProductDetailLineHeightConverter : ProductDetailTextConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => LinePitch(parameter) / FontSize(parameter);
    }
}
