/*
 * Builds a walkthrough step item view whose layout comes from its XAML markup.
 */
using AppName.Core;
using Xamanimation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace AppName {
    public partial class WalkthroughStepItemTemplate : WalkthroughBaseStepItemTemplate {
        public WalkthroughStepItemTemplate() {
            // Creates the XAML-declared elements; run it before touching them.
            InitializeComponent();
        }
    }
}
