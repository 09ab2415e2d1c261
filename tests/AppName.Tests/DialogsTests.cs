/*
 * Opens each popup dialog sample from the menu, checks its text, then closes it with a control and
 * confirms the popup stack is empty. Opens<T> and ClosesWith are the shared steps. Opens asserts
 * that the dialog is the current page while the detail navigation stack still shows the home page.
 * ClosesWith compares the current page before and after the tap. Dispose removes any popups left
 * between tests.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class DialogsTests : AppSession, IDisposable
    {
        public DialogsTests(ApiFixture api) : base(api) { }

        // A dialog left open would cover the screens of the tests that follow.
        public void Dispose()
        {
            while (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
        }

        [Fact]
        public void SimpleDialogClosesWithItsCloseIcon()
        {
            Opens<SimpleDialog>("Simple Dialog", "App Reminder", "This is a label body text.", "OK");
            ClosesWith("\ue945");
        }

        [Fact]
        public void SimpleDialogNoTitleClosesWithItsButton()
        {
            Opens<SimpleDialogNoTitle>("Simple Dialog No Title", "Simple Dialog No Title", "Use this dialog to provide feedback");
            ClosesWith("Close");
        }

        [Fact]
        public void SimpleDialogNoTitleInverseClosesWithItsCloseIcon()
        {
            Opens<SimpleDialogNoTitleInverse>("Simple Dialog No Title Inverse", "Simple Dialog No Title", "It can be used to confirm actions.");
            ClosesWith("\ue945");
        }

        [Fact]
        public void IrregularDialogShowsTheRatingAndClosesWithItsButton()
        {
            Opens<IrregularDialog>("Irregular Dialog", "You have been rated!", "★★★★☆");
            ClosesWith("Close");
        }

        [Fact]
        public void CustomActionSheetListsItsActionsAndClosesWhenOneIsChosen()
        {
            Opens<CustomActionSheet>("Custom Action Sheet", "Share this article", "[row 1] \ue9a0 | Twitter", "[row 4] \ue9aa | Email");
            // Tapping the second row picks an action, and that choice must also dismiss the sheet.
            Assert.True(FormsHost.StubPlatform.TapRow(Current, 2));
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        void Opens<T>(string menuName, params string[] texts) where T : PopupPage
        {
            OpenFromMenu(menuName);
            Assert.IsType<T>(Current);
            // A popup is not pushed onto the detail navigation stack, so that stack's current page
            // must still be the home page.
            Assert.IsType<GalmeniaViews.HomePage>(((NavigationPage)((MasterDetailPage)app.MainPage).Detail).CurrentPage);
            // The texts are waited for one by one, which gives the dialog time to render before
            // each check.
            foreach (var text in texts)
                WaitForText(text);
        }

        void ClosesWith(string closeControl)
        {
            // The dialog is captured before the tap so the test can prove Current moved off it,
            // not only that the popup stack emptied.
            var dialog = Current;
            Tap(closeControl);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.NotSame(dialog, Current);
        }
    }
}
