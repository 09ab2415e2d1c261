/*
 * Code-behind for a Xamarin.Forms ContentView whose constructor builds its content from the paired
 * XAML.
 */
#pragma warning disable RECS0108 // Warns about static fields in generic types
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class DashboardCarouselHeaderItemTemplate : ContentView
    {
        public DashboardCarouselHeaderItemTemplate()
        {
            // Without this call the view stays empty.
            InitializeComponent();
        }
    }
}
