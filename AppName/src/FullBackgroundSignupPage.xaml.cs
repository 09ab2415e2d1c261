/*
 * Builds a Xamarin.Forms page from its XAML markup, and its close handler dismisses the page from
 * the modal navigation stack.
 */
using System;

namespace AppName
{
    public partial class FullBackgroundSignupPage : Xamarin.Forms.ContentPage
    {
        public FullBackgroundSignupPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This must stay async void to match the event handler signature.
        /// </summary>
        async void OnCloseButtonClicked(object sender, EventArgs args) => await Navigation.PopModalAsync();
    }
}
