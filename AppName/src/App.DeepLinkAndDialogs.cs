using System;
using Acr.UserDialogs;
using AppName.Core;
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
		void InitUserDialogs()
		{
			// The page is fetched each time a dialog needs it, so dialogs use whatever MainPage is
			// current, not the one at startup.
			UserDialogs.Init(() => (Current as App).MainPage);
		}
	}
}
