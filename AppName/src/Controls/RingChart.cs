/*
 * Holds the bindable state of a ring chart (the fill fraction, the fill colour, the centre label
 * and its colour) for a platform renderer to read; the view itself contains no drawing code.
 */
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A ring filled to Value (0 to 1) with a label in its middle; the ring itself is a renderer's to draw.
    /// </summary>
    public class RingChart : View
    {
        /// <summary>
        /// Nothing coerces or checks Value, so a number outside 0 to 1 is stored exactly as given,
        /// and any clamping is left to whatever draws it.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(double), typeof(RingChart), 0d);

        public static readonly BindableProperty ValueColorProperty =
            BindableProperty.Create(nameof(ValueColor), typeof(Color), typeof(RingChart), Color.Default);

        /// <summary>
        /// No default value is given, so the label stays null until something sets it.
        /// </summary>
        public static readonly BindableProperty RingChartValueLabelProperty =
            BindableProperty.Create(nameof(RingChartValueLabel), typeof(string), typeof(RingChart));

        public static readonly BindableProperty RingChartTextColorProperty =
            BindableProperty.Create(nameof(RingChartTextColor), typeof(Color), typeof(RingChart), Color.Default);

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public Color ValueColor { get => (Color)GetValue(ValueColorProperty); set => SetValue(ValueColorProperty, value); }
        public string RingChartValueLabel { get => (string)GetValue(RingChartValueLabelProperty); set => SetValue(RingChartValueLabelProperty, value); }
        public Color RingChartTextColor { get => (Color)GetValue(RingChartTextColorProperty); set => SetValue(RingChartTextColorProperty, value); }
        /// <summary>
        /// These two are plain properties, not bindable ones: a Binding cannot target them, and
        /// changing one after creation raises no property-changed notification.
        /// </summary>
        public bool IsAnimated { get; set; }
        public double RingChartValueLabelFontSize { get; set; }
    }
}
