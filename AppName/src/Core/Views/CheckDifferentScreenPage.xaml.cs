/*
 * Code-behind for a page that, each time it appears, has its CheckDifferentScreenViewModel binding
 * context run CheckScreenHydrated; back-button handling is left to the base page.
 */
using AppName.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class CheckDifferentScreenPage
    {
        public CheckDifferentScreenPage()
        {
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // BindingContext must already hold a CheckDifferentScreenViewModel when the page
            // appears, because the result is used without a null check.
            var vm = BindingContext as CheckDifferentScreenViewModel;
            await vm.CheckScreenHydrated();
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
