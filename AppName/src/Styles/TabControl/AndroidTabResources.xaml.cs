/*
 * Code-behind for a compiled XAML resource dictionary whose entries load when constructed.
 */
using Xamarin.Forms;
using AppName.Core;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AndroidTabResources : ResourceDictionary
	{
		public AndroidTabResources()
		{
			// Loads the entries declared in the paired XAML into this dictionary.
			InitializeComponent();
		
		}
	}
}
