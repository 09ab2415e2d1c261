using System.Collections.Generic;

namespace AppName
{
    /// <summary>
    /// The messages of a conversation: the page's own sample data, or the default messages when no page is named.
    /// </summary>
    public class ChatMessagesListViewModel
    {
        public ChatMessagesListViewModel(string fileName)
        {
            Messages = SampleData.Load<List<ChatMessage>>(fileName ?? "ChatMessagesListPage.xaml");
        }

        public List<ChatMessage> Messages { get; }
    }

    public class ChatMessage
    {
        public ChatUser From { get; set; }
        public string When { get; set; }
        public string Body { get; set; }
        public bool IsInbound { get; set; }
        public bool IsRead { get; set; }
    }

    public class ChatUser
    {
        public string Name { get; set; }
        public string Avatar { get; set; }
    }
}
