/*
 * A Xamarin.Forms content view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BrandBlock : ContentView
	{
		public BrandBlock()
		{
			// Builds the children declared in the paired XAML file.
			InitializeComponent();
		}
	}
}
