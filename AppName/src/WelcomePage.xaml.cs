/*
 * Welcome screen handlers: OnWhatsNew pushes a WalkthroughImagePage onto this page's navigation
 * stack, and OnClose pops the topmost modal page to dismiss the screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : ContentPage
    {
        public WelcomePage()
        {
            InitializeComponent();
        }

        public async void OnWhatsNew(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new WalkthroughImagePage());
        }

        async void OnClose(object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
