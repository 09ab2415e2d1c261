/*
 * A Xamarin.Forms page whose close button dismisses it by popping the top page off the modal
 * navigation stack.
 */
using System;
using System.CodeDom.Compiler;
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	public partial class PasswordRecoveryPage : ContentPage
	{
        public PasswordRecoveryPage()
		{
			// Loads the controls declared in the page's XAML.
			InitializeComponent();
		}

        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }
    }
}
