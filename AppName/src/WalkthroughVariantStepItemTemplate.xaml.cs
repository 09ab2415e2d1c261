/*
 * Code-behind pairing this step template's XAML markup with its base step template.
 */
namespace AppName
{
	public partial class WalkthroughVariantStepItemTemplate : WalkthroughBaseStepItemTemplate
	{
		public WalkthroughVariantStepItemTemplate()
		{
			// Builds the element tree declared in the matching XAML file.
			InitializeComponent();
		}
	}
}
