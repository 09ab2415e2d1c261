/*
 * Handles button taps inside a list item view for a student class. The recording and online-class
 * handlers read the StudentClasses bound to the tapped button's CommandParameter, copy its details
 * into static App fields, and show a black-masked loading dialog for a short delay. Only the
 * recording handler then opens a page.
 */
using System;
using System.Threading.Tasks;
using AppName.GalmeniaViews;
using AppName.Models;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName;
using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SamplesListItemTemplate : ContentView
    {
        public SamplesListItemTemplate()
        {
            InitializeComponent();
        }


        async void btnClassRecorded_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // If the sender is not a Button or the parameter is not a StudentClasses, this
                // throws, and the empty catch makes the tap do nothing.
                StudentClasses itmClass = (StudentClasses)(sender as Button).CommandParameter;

                // App._TeacherName is shared static state, so it keeps the last tapped class's
                // teacher until another tap overwrites it.
                App._TeacherName = itmClass.ClassTeacher;
                // Disposing the loading dialog at the end of the using block keeps it visible
                // through the delay and the push, and closes it even if PushAsync throws.
                using (UserDialogs.Instance.Loading("درحال دریافت اطلاعات", maskType: MaskType.Black))
                {
                    await Task.Delay(300);
                    await Navigation.PushAsync(new ListOfRecordingPage(itmClass));
                }
            }
            catch (Exception)
            {
            }
            
        }

        async void btnOnlieClass_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                StudentClasses itmClass = (StudentClasses)(sender as Button).CommandParameter;

                App._TeacherName = itmClass.ClassTeacher;
                // The class id also goes into static App state, so it persists after this handler
                // returns.
                App._ClassID = itmClass.ClassID;
                using (UserDialogs.Instance.Loading("درحال دریافت اطلاعات", maskType: MaskType.Black))
                {
                    await Task.Delay(300);
                }
            }
            catch 
            {
            }
           
        }

        async void btn_Clicked(System.Object sender, System.EventArgs e)
        {
        }


    }
}
