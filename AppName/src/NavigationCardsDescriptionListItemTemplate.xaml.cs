/*
 * Code-behind for a Xamarin.Forms ContentView whose layout is defined in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class NavigationCardsDescriptionListItemTemplate : ContentView
    {
        public NavigationCardsDescriptionListItemTemplate()
        {
            // Loads the XAML-defined child views into this instance.
            InitializeComponent();
        }
    }
}
