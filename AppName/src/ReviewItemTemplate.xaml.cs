/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML.
 */
namespace AppName
{
	public partial class ReviewItemTemplate:Xamarin.Forms.ContentView
	{
		
		public ReviewItemTemplate()
		{
			// Builds the XAML content, so child elements exist only after this.
			InitializeComponent();
		}
    }
}
