/*
 * Code-behind whose constructor only loads this step template's compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughMinimalStepItemTemplate : WalkthroughBaseStepItemTemplate
    {
        public WalkthroughMinimalStepItemTemplate()
        {
            // Named XAML elements exist only after this call, so code using them must follow it.
            InitializeComponent();
        }
    }
}
