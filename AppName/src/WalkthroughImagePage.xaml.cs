/*
 * Walkthrough page whose compiled XAML binds to a view model given its Close and MoveNext members.
 */
using Xamarin.Forms.Xaml;

namespace AppName {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class WalkthroughImagePage : WalkthroughBasePage {
        public WalkthroughImagePage () {
            InitializeComponent ();
            // Close and MoveNext are passed as callbacks, not called here.
            BindingContext = new WalkthroughViewModel (Close, MoveNext);
        }
    }
}
