/*
 * Exposes resources from the companion XAML as a dictionary; the XAML is compiled ahead and loaded
 * on construction.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IOSTabResources : ResourceDictionary
    {
        public IOSTabResources()
        {
            InitializeComponent();
        }
    }
}
