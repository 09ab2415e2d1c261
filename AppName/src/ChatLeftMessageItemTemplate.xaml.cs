/*
 * Code-behind for a reusable view whose layout is compiled from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChatLeftMessageItemTemplate : ContentView
	{
		public ChatLeftMessageItemTemplate()
		{
			// Builds the XAML-declared controls; any x:Name fields stay null until this runs.
			InitializeComponent();
		}
	}
}
