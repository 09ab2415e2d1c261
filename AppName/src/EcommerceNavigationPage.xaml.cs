/*
 * Navigation page whose close handler dismisses the topmost modal page; the constructor that takes
 * a root page makes it the first page on the stack and then loads the XAML.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EcommerceNavigationPage : NavigationPage
    {
        public EcommerceNavigationPage()
        {
        }

        public EcommerceNavigationPage(Page root) : base(root)
        {
            InitializeComponent();
        }

        void OnClose(object sender, System.EventArgs e)
        {
            // The pop task is not awaited, so the handler returns before the modal page is gone.
            this.Navigation.PopModalAsync();
        }
    }
}
