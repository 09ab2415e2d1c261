/*
 * Code-behind for a walkthrough step view whose layout comes from compiled XAML; its constructor
 * only loads that markup.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

using Xamanimation;

using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughGradientStepTemplate : WalkthroughBaseStepItemTemplate
    {
        public WalkthroughGradientStepTemplate()
        {
            // Builds the element tree from the XAML, so named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
