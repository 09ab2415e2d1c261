using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews {
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MainPage : MasterDetailPage {
    public MainPage() {
      InitializeComponent();

      // Launch initial page
      Master = new MainMenuPage(LaunchPageInDetail);
      Detail = new NavigationPage(new HomePage() { Title = "خانه" }) { BarBackgroundColor = Color.FromHex("#5794ff") };
    }

    // Change detail page to a new page in mainpage
    void LaunchPageInDetail(Page page) {
      // Replaces rather than pushes, so the previous page isn't kept for back navigation.
      Detail = page;
      // Close the menu so the chosen page shows.
      IsPresented = false;
    }
  }
}
