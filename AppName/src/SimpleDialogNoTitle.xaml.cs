/*
 * Popup page whose close handler removes the topmost popup from the popup stack, with animation.
 */
using Rg.Plugins.Popup.Services;
using System;

namespace AppName
{
    public partial class SimpleDialogNoTitle : Rg.Plugins.Popup.Pages.PopupPage
	{
		public SimpleDialogNoTitle ()
		{
			InitializeComponent ();
		}

        private void OnClose(object sender, EventArgs e)
        {
            // The task is not awaited, so the handler returns before the close animation finishes.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
