/*
 * Loads the compiled XAML layout, then binds it to a walkthrough view model that calls this page's
 * Close and MoveNext.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughIllustrationPage : WalkthroughBasePage
    {
        public WalkthroughIllustrationPage()
        {
            InitializeComponent();
            BindingContext = new WalkthroughViewModel(Close, MoveNext);
        }
    }
}
