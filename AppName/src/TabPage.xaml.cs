/*
 * Declares a tabbed page whose layout comes from its build-time compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabPage : TabbedPage
    {
        public TabPage()
        {
            // Builds the XAML-defined tabs; runs before the page is used.
            InitializeComponent();
        }
    }
}
