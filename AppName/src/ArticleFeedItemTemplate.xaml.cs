/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace AppName
{
	public partial class ArticleFeedItemTemplate : ContentView
	{
		public ArticleFeedItemTemplate()
		{
			// Builds the XAML-declared layout; named elements are unset until this runs.
			InitializeComponent();
		}
	}
}
