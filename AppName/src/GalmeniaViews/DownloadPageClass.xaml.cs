/*
 * Code-behind for a page that starts a download when constructed: the URL goes into a static field
 * on DownloadViewModel, the view model is taken from the SimpleIoc container as binding context,
 * then the download button's command runs.
 */
using System;
using AppName.ViewModels;
using AppName.ViewModels.Download;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadPageClass : ContentPage
    {
        public DownloadPageClass(string strUrl)
        {
            InitializeComponent();

            try
            {
                DownloadViewModel._strUrl = strUrl;
                BindingContext = SimpleIoc.Default.GetInstance<DownloadViewModel>();

                // Runs the command with no parameter, so the download begins without a tap.
                btnDownloadManuale.Command.Execute(null);
            }
            catch (Exception ex)
            {
                // Any failure, including a null command, is shown in an alert, with the inner
                // exception's message appended when one exists.
                DisplayAlert("خطا", ex.Message + "\r\n" + ex.InnerException?.Message, "بله");
            }
        }
        private async void btnReturn_Clicked(object sender, EventArgs e)
        {
            // Returns to the previous page on the navigation stack.
            await Navigation.PopAsync();
        }
        private async void btnStopDownload_Clicked(object sender, EventArgs e)
        {

        }
    }
}
