/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChatRightMessageItemTemplate : ContentView
		{
			public ChatRightMessageItemTemplate ()
			{
				// Builds the controls declared in XAML; they must not be used before this call.
				InitializeComponent ();
			}
		}
}
