/*
 * Shows a Xamarin.Forms page whose XAML is compiled and binds it to a new chat-message view model.
 */
using AppName.Core;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatMessagesListPage : ContentPage
    {
        public ChatMessagesListPage()
        {
            // Builds the XAML-declared elements before the binding context is assigned to them.
            InitializeComponent();
            BindingContext = new ChatMessagesListViewModel(null);
        }
    }
}
