/*
 * Code-behind for a content view whose layout is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TaskOverviewCardItemTemplate : ContentView
	{
		public TaskOverviewCardItemTemplate ()
		{
			// Builds the XAML-declared children; they are null before this call.
			InitializeComponent ();
		}
	}
}
