/*
 * Checks that the chat and timeline pages pick an item template according to the side each message
 * comes from, and that the notification popup closes on a tap. Rows reads the templated cells of a
 * page's ListView and pairs each item's IsInbound value with the type name of the view inside its
 * cell. The assertions can then compare template against side without knowing the item type.
 */
using System.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class ChatTests : AppSession
    {
        public ChatTests(ApiFixture api) : base(api) { }

        // The template each list row was drawn with, beside the side its item comes from.
        static (bool inbound, string template)[] Rows(Page page)
        {
            // The first ListView found anywhere in the page is used, and First throws if the page
            // has none.
            var list = (ListView)page.Descendants().First(e => e is ListView);
            // IsInbound is read by reflection, so every item must have a bool property of that
            // name. Otherwise GetProperty gives null and the call throws.
            return ((ITemplatedItemsView<Cell>)list).TemplatedItems
                .Select(c => ((bool)c.BindingContext.GetType().GetProperty("IsInbound").GetValue(c.BindingContext), ((ViewCell)c).View.GetType().Name))
                .ToArray();
        }

        [Fact]
        public void ChatMessagesShowInboundOnTheLeftAndOutboundOnTheRight()
        {
            OpenFromMenu("Chat messages");
            var page = WaitFor<ChatMessagesListPage>();
            WaitForText("Hi! Are we still on for the review today?");
            Assert.Contains("Jordan Lee", Screen);
            var rows = Rows(page);
            // Four messages are expected. Each must use the left template when inbound and the
            // right one otherwise.
            Assert.Equal(4, rows.Length);
            Assert.All(rows, r => Assert.Equal(r.inbound ? "ChatLeftMessageItemTemplate" : "ChatRightMessageItemTemplate", r.template));
        }

        [Fact]
        public void ChatTimelineDrawsInboundMessagesWithTheIncomingTemplate()
        {
            OpenFromMenu("Chat timeline");
            var page = WaitFor<ChatTimelinePage>();
            WaitForText("The first draft of the report is ready.");
            var rows = Rows(page);
            // At least one inbound row is required, so the All check below also covers the
            // incoming template and not only outgoing rows.
            Assert.Contains(rows, r => r.inbound);
            Assert.All(rows, r => Assert.Equal(r.inbound ? "ChatTimelineIncomingItemTemplate" : "ChatTimelineOutgoingItemTemplate", r.template));
        }

        [Fact]
        public void DocumentTimelineShowsEachEventWithItsAuthor()
        {
            OpenFromMenu("Document timeline");
            var page = WaitFor<DocumentTimelinePage>();
            WaitForText("Contract signed");
            Assert.Contains("By Alex Kim", Screen);
            // The mapping is mirrored here: inbound items use the right template and all others
            // use the left.
            Assert.All(Rows(page), r => Assert.Equal(r.inbound ? "DocumentTimelineRightItemTemplate" : "DocumentTimelineLeftItemTemplate", r.template));
        }

        [Fact]
        public void NotificationPopupOpensOverThePageAndClosesOnTap()
        {
            OpenFromMenu("Notification Popup");
            WaitFor<NotificationPopup>();
            WaitForText("Your changes have been saved.");
            Tap("Your changes have been saved.");
            // Both the popup service's stack and Current are checked, so the popup must leave
            // PopupNavigation and also stop being the session's current page.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.IsNotType<NotificationPopup>(Current);
        }
    }
}
