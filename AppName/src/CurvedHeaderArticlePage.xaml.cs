/*
 * Xamarin.Forms page that loads its compiled XAML, binds a view model built from its XAML file
 * name, and shows a localized alert when its primary button is tapped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppName.Resx;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurvedHeaderArticlePage : ContentPage
	{
		public CurvedHeaderArticlePage()
		{
			InitializeComponent();
			// GetType().Name gives the runtime class name, so this page passes
			// "CurvedHeaderArticlePage.xaml" and a subclass would pass its own name.
			BindingContext = new ComplexArticleDetailViewModel($"{GetType().Name}.xaml");
		}

		public void OnPrimaryActionButtonClicked(object sender, System.EventArgs e)
		{
			// Title, message and dismiss-button text all come from AppResources strings.
			DisplayAlert(AppResources.StringButtonTapped, AppResources.ButtonAddComment, AppResources.StringOK);
		}
	}
}
