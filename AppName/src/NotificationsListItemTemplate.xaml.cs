/*
 * Xamarin.Forms view whose content is defined in its XAML partial.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class NotificationsListItemTemplate : ContentView
    {
        public NotificationsListItemTemplate()
        {
            // Builds the XAML-declared layout; without it the view stays empty.
            InitializeComponent();
        }
    }
}
