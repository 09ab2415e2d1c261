using System;
using System.Globalization;
using Xamarin.Forms;

namespace AppName.Converter
{
    /// <summary>
    /// The name the download page gives the library's negation of a flag.
    /// </summary>
    public class InverterBooleanConverter : AppName.Core.NegateBooleanConverter
    {
    }

    /// <summary>
    /// A percentage (0 to 100) as the fraction a progress bar shows.
    /// </summary>
    public class ValueProgressBarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToDouble(value) / 100;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToDouble(value) * 100;
    }
}
