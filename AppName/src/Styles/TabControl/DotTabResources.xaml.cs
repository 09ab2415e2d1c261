/*
 * Backs a compiled XAML resource dictionary whose entries load on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName {
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DotTabResources : ResourceDictionary {
		public DotTabResources () {
			// Loads the entries declared in the paired XAML into this dictionary.
			InitializeComponent ();
		}
	}
}
