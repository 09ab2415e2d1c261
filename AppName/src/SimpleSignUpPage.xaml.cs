/*
 * Sign-up page whose layout is compiled from XAML; its click handler closes it by popping the
 * modal navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppName.Core;
using GalaSoft.MvvmLight.Ioc;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleSignUpPage : ContentPage
    {

        public SimpleSignUpPage()
        {
            InitializeComponent ();
        }


        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            // Removes the topmost modal page, so closing works only if this page was shown with
            // PushModalAsync.
            await Navigation.PopModalAsync();
        }
    }
}
