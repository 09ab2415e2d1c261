/*
 * Sets up a XAML page bound to an anonymous object that holds a social view model and a chat view
 * model.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabControlAndroidSamplePage : ContentPage
    {    
        public TabControlAndroidSamplePage()
        {
            InitializeComponent();

            // Bindings in the page's XAML reach each view model through the property paths Social
            // and Chat.
            BindingContext = (new { Social = new SocialViewModel(null), Chat = new ChatMessagesListViewModel(null) });
        }
    }
}
