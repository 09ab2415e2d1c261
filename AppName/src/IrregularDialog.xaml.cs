/*
 * Shows a popup dialog whose layout comes from compiled XAML, with a close handler that dismisses
 * it with animation.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IrregularDialog : PopupPage
    {
        public IrregularDialog()
        {
            InitializeComponent();
        }
        void OnClose(object sender, EventArgs e)
        {
            // Removes the topmost popup on the plugin's stack with an animation, without awaiting
            // the returned task.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
