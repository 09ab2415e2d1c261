/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class TimelineItemTemplate : ContentView
    {
        public TimelineItemTemplate()
        {
            // Loads the XAML-declared content; without it the view stays empty.
            InitializeComponent();
        }
    }
}
