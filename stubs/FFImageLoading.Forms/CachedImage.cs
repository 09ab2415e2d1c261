// Stand-in for FFImageLoading's CachedImage: an Image with the loading options that pages set (kept, no renderer loads them).
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// Derives from Image in this stub, so Source and Aspect are Image's own, unlike the library's
    /// CachedImage, which derives from View and declares those properties itself.
    /// </summary>
    public class CachedImage : Image
    {
        public static readonly BindableProperty FadeAnimationEnabledProperty =
            BindableProperty.Create(nameof(FadeAnimationEnabled), typeof(bool), typeof(CachedImage), true);

        public static readonly BindableProperty DownsampleWidthProperty =
            BindableProperty.Create(nameof(DownsampleWidth), typeof(double), typeof(CachedImage), 0d);

        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage));

        public static readonly BindableProperty ErrorPlaceholderProperty =
            BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage));

        public static readonly BindableProperty TransformationsProperty =
            BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
                defaultValueCreator: _ => new List<ITransformation>());

        public bool FadeAnimationEnabled
        {
            get => (bool)GetValue(FadeAnimationEnabledProperty);
            set => SetValue(FadeAnimationEnabledProperty, value);
        }

        public double DownsampleWidth
        {
            get => (double)GetValue(DownsampleWidthProperty);
            set => SetValue(DownsampleWidthProperty, value);
        }

        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        public ImageSource ErrorPlaceholder
        {
            get => (ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }
    }
}
