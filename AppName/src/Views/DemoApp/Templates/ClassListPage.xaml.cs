/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its paired XAML, compiled ahead of
 * time, with two button click handlers.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.Views.DemoApp.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClassListPage : ContentPage
    {
        public ClassListPage ()
        {
            // Builds the controls declared in the XAML, so they exist only after this call.
            InitializeComponent ();
        }

        private void btnOnlieClass_Clicked(object sender, EventArgs e)
        {

        }

        private void btnClassRecorded_Clicked(object sender, EventArgs e)
        {

        }
    }
}
