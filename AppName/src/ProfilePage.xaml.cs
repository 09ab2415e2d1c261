/*
 * Builds the profile page from its XAML and binds it to its own new ProfileViewModel.
 */
using AppName.Core;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AppName
{
    public partial class ProfilePage : ContentPage
    {
        public ProfilePage()
        {
            InitializeComponent();
            BindingContext = new ProfileViewModel();
        }
    }
}
