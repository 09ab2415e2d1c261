using System;
using System.Globalization;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A notification's type as the colour of its shape or as its icon glyph, whichever the target asks for.
    /// </summary>
    public class NotificationConverter : IValueConverter
    {
        static readonly string[] ColorKeys = { "AccentColor", "NotificationColor", "OkColor", "ErrorColor", "WarningColor" };
        static readonly string[] Icons = { "\ue93a", "\ue9b1", "\ue938", "\ue945", "\ue9b1" };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var type = value is NotificationType t ? (int)t : 0;
            if (targetType != typeof(Color))
                return Icons[type];
            return Application.Current != null && Application.Current.Resources.TryGetValue(ColorKeys[type], out var color) ? color : Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
