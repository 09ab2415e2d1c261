/*
 * Shows a popup page built from compiled XAML; its close handler removes the topmost popup through
 * the popup plugin's navigation service.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleDialogNoTitleInverse : PopupPage
    {
        public SimpleDialogNoTitleInverse()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, EventArgs e)
        {
            // Passing true animates the removal.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }
    }
}
