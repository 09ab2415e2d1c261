/*
 * Creates the chat timeline page and binds it to a message-list view model given its XAML file
 * name.
 */
using AppName.Core;
using Xamarin.Forms;

namespace AppName
{
	public partial class ChatTimelinePage : ContentPage
	{
        public ChatTimelinePage()
        {
            InitializeComponent();
            // For this class the argument is "ChatTimelinePage.xaml".
            BindingContext = new ChatMessagesListViewModel(GetType().Name + ".xaml");
        }
    }
}
