/*
 * Code-behind for a XAML resource dictionary, whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SegmentedTabResources : ResourceDictionary
    {
        public SegmentedTabResources()
        {
            // Fills this dictionary from its XAML markup; without this call it stays empty.
            InitializeComponent();
        }
    }

}
