using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A curved band in MaskColor over the foot of a header; its shape is drawn by the platform.
    /// </summary>
    public class CurvedMask : View
    {
        public static readonly BindableProperty MaskColorProperty =
            BindableProperty.Create(nameof(MaskColor), typeof(Color), typeof(CurvedMask), Color.Default);

        public Color MaskColor
        {
            get => (Color)GetValue(MaskColorProperty);
            set => SetValue(MaskColorProperty, value);
        }
    }

    /// <summary>
    /// A label drawn with rounded corners.
    /// </summary>
    public class RoundedLabel : Label
    {
    }
}
