using System;
using Acr.UserDialogs;
using GrialKit;
using AppName.Core;
using AppName.Core.ViewModels.UserAccountFlow;
using AppName.Core.Domain;
using AppName.Core.Services;
using AppName.Core.ViewModels.ShippingFlow;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
namespace AppName
{
	/// <summary>
	/// The application class.
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Deep link to a product.
		/// </summary>
		public string OpenProductDeepLink;
		/// <summary>
		/// Deep link origin.
		/// </summary>
		public DeepLinkOrigin DeepLinkOrigin = DeepLinkOrigin.NotApply;
		/// <summary>
		/// Current device identifier.
		/// </summary>
		public string DeviceUUId = Guid.NewGuid().ToString();
		/// <summary>
		/// The normal constructor of the application.
		/// </summary>
		public App()
		{
			InitializeComponent();
			this.XamlInit();
		}
		void XamlInit()
		{
			// The page is fetched each time a dialog needs it, so dialogs use whatever MainPage is
			// current, not the one at startup.
			UserDialogs.Init(() => (Current as App).MainPage);
		}
	}
}
