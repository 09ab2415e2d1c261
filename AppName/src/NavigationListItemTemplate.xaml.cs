/*
 * Code-behind for a content view whose layout is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationListItemTemplate : ContentView
    {
        public NavigationListItemTemplate()
        {
            // Builds the view's XAML-declared elements; they exist only after this call.
            InitializeComponent();
        }
    }
}
