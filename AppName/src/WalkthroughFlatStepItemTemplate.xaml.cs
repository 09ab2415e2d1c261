/*
 * Code-behind for a walkthrough step view that takes its layout from the paired XAML.
 */
using AppName;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamanimation;
using AppName.Core;
namespace AppName
{
	public partial class WalkthroughFlatStepItemTemplate : WalkthroughBaseStepItemTemplate
	{
		public WalkthroughFlatStepItemTemplate()
		{
			// Named XAML elements stay null until this call loads the markup.
			InitializeComponent();	
		}
	}
}
