/*
 * Loads the page layout, then binds a view model that can call the page's Close and MoveNext.
 */
using AppName.Core;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughMinimalPage : WalkthroughBasePage
    {
        public WalkthroughMinimalPage()
        {
            InitializeComponent();

            // The lambdas run Close and MoveNext only when the view model invokes them.
            BindingContext = new WalkthroughViewModel(() => Close(), () => MoveNext());
        }
    }
}
