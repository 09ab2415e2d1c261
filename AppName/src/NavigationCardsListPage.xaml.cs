/*
 * Two Xamarin.Forms pages each build their compiled XAML, then bind to a NavigationViewModel keyed
 * by their own XAML file name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName.Core;


namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NavigationCardsListPage : ContentPage
	{
		public NavigationCardsListPage()  // NavigationCardsListPage  //MENU CARDS
		{
			InitializeComponent();

			// GetType() gives the runtime type, so this passes "NavigationCardsListPage.xaml", or
			// a subclass's name if derived.
			BindingContext = new NavigationViewModel(GetType().Name + ".xaml");
		}
	}


	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NavigationFlatListPage : ContentPage
	{
		public NavigationFlatListPage() // NavigationFlatListPage  //MENU LIST
		{
			InitializeComponent();

			// Same pattern, passing "NavigationFlatListPage.xaml".
			BindingContext = new NavigationViewModel(GetType().Name + ".xaml");
		}
	}
}
