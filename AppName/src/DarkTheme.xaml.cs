/*
 * Resource dictionary for a dark theme, filled from its compiled paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
