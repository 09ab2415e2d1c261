/*
 * Builds a compiled-XAML page whose bindings read from one anonymous object holding a social view
 * model and a chat view model.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TabControlCustomSamplePage : ContentPage
	{
		public TabControlCustomSamplePage ()
		{
			InitializeComponent ();
			// XAML bindings reach the two view models through paths beginning with Social or Chat,
			// and both are constructed with null.
			BindingContext = new { Social = new SocialViewModel(null), Chat = new ChatMessagesListViewModel(null) };
		}
	} 
}
