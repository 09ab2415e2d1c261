/*
 * A resource dictionary compiled from XAML at build time, with its resources loaded when
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomTabResources : ResourceDictionary{
        public CustomTabResources(){
            // Loads the resources declared in the paired XAML markup into this dictionary.
            InitializeComponent();
        }
    }
}
