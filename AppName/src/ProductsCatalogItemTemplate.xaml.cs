/*
 * Code-behind for a reusable view whose layout is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductsCatalogItemTemplate : ContentView
	{
		public ProductsCatalogItemTemplate()
		{
			// Builds the XAML-declared controls; run before touching them.
			InitializeComponent();
		}
	}
}
