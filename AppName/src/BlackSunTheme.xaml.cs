/*
 * Resource dictionary code-behind; its constructor loads the entries from the paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class BlackSunTheme : ResourceDictionary
    {
        public BlackSunTheme()
        {
            InitializeComponent();
        }
    }
}
