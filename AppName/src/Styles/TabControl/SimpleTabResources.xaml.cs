/*
 * Backs a XAML resource dictionary whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;


namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleTabResources : ResourceDictionary
    {
        public SimpleTabResources()
        {
            // Loads the resources declared in the paired XAML into this dictionary.
            InitializeComponent();
        }
    }
}
