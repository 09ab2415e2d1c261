/*
 * Code-behind for a reusable Xamarin.Forms view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductGroupItemTemplate : ContentView
	{
		public ProductGroupItemTemplate()
		{
			// Builds the XAML-declared content; named elements are unavailable before this call.
			InitializeComponent();
		}
	}
}
