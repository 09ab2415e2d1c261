/*
 * Code-behind for a XAML-defined ContentView whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationListWithImagesItemTemplate : ContentView
    {
        public NavigationListWithImagesItemTemplate()
        {
            // Builds the children declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
