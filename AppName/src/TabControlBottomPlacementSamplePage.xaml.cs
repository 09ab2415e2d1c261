/*
 * Sample page whose compiled XAML binds to a social view model and a chat-messages view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppName.Core;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabControlBottomPlacementSamplePage : ContentPage
    {
        public TabControlBottomPlacementSamplePage()
        {
            InitializeComponent();

            // The context is an anonymous object, so XAML binding paths must start with Social or
            // Chat.
            BindingContext = new
            {
                Social = new SocialViewModel(null),
                Chat = new ChatMessagesListViewModel(null)
            };
        }
    }
}
