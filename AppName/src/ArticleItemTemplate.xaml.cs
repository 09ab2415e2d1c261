/*
 * Code-behind for a XAML content view whose constructor only loads its compiled markup.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArticleItemTemplate : ContentView
    {
		public ArticleItemTemplate()
		{
			InitializeComponent();
		}
	}
}
