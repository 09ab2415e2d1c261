/*
 * Content page that builds its XAML-defined layout on construction and dismisses itself from the
 * modal stack when the close handler fires.
 */
using System;
using Xamarin.Forms;
using System.CodeDom.Compiler;


#pragma warning disable XA0009

namespace AppName
{
    public partial class FullBackgroundLoginPage : Xamarin.Forms.ContentPage
    {
        public FullBackgroundLoginPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pops the topmost modal page, so this page must have been pushed with PushModalAsync.
        /// </summary>
        async void OnCloseButtonClicked(Object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }
    }
}
