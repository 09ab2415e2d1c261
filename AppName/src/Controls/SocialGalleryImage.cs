/*
 * Shows a cached image that fills its space, cropping as needed. The source comes from the view's
 * own Image property through a binding whose source is the view, so the inherited BindingContext
 * does not set the picture.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A picture of a social gallery, filling its cell.
    /// </summary>
    public class SocialGalleryImage : ContentView
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(SocialGalleryImage));

        public SocialGalleryImage()
        {
            var picture = new CachedImage { Aspect = Aspect.AspectFill };
            picture.SetBinding(CachedImage.SourceProperty, new Binding(nameof(Image), source: this));
            Content = picture;
        }

        public ImageSource Image
        {
            get => (ImageSource)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }
    }
}
