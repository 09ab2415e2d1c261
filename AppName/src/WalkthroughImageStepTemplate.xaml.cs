/*
 * Builds this template's XAML-declared layout at construction, adding no behaviour beyond its base
 * step template.
 */
namespace AppName
{
    public partial class WalkthroughImageStepTemplate : WalkthroughBaseStepItemTemplate
    {
        public WalkthroughImageStepTemplate()
        {
            InitializeComponent();
        }
    }
}
