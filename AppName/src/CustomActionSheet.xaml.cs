/*
 * Shows a popup action sheet bound to sample data named after the page's type, and dismisses
 * itself with an animated pop.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomActionSheet : PopupPage
	{
		public CustomActionSheet()
		{
			InitializeComponent();
			// GetType() gives the runtime type, so a subclass would load data named after itself.
			BindingContext = SampleData.Load<CustomActionSheetViewModel>(GetType().Name + ".xaml");
		}

		void OnClose(object sender, EventArgs e)
		{
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}
	}
}
