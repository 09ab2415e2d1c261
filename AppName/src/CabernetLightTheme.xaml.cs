/*
 * A resource dictionary whose entries are loaded from its XAML markup.
 */
using Xamarin.Forms;
using Xamanimation;
using AppName.Core;

namespace AppName
{
    public partial class CabernetLightTheme : ResourceDictionary
    {
        public CabernetLightTheme()
        {
            // Without this call, the dictionary holds none of its XAML-defined resources.
            InitializeComponent();
        }
    }
}
