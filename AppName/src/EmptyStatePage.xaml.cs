/*
 * Code-behind for a XAML page whose close button pops the page off the navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyStatePage : ContentPage
    {
        public EmptyStatePage()
        {
            // Builds the controls declared in the compiled XAML.
            InitializeComponent();
        }

        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            // Returns to whichever page pushed this one.
            await Navigation.PopAsync();
        }
    }
}
