/*
 * Code-behind for a walkthrough step template whose view comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughIllustrationStepTemplate : WalkthroughBaseStepItemTemplate
    {
        public WalkthroughIllustrationStepTemplate()
        {
            // Loads the XAML-defined content; without this call the template shows nothing from
            // its markup.
            InitializeComponent();
        }
    }
}
