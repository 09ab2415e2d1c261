/*
 * A popup page that closes itself by popping the topmost popup off the shared popup navigation
 * stack.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;

namespace AppName
{
    public partial class SimpleDialog : PopupPage
    {
        public SimpleDialog()
        {
            InitializeComponent();
        }

        void OnClose(object sender, EventArgs e)
        {
            // Passing true animates the pop; the returned task is not awaited, so the handler
            // returns immediately.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
