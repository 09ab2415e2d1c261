
/*
 * Lists five kinds of notification, from confirmation to warning, as enum values.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public enum NotificationType
    {
        Confirmation,
        Notification,
        Success,
        Error,
        Warning,
    }
}
