// Stand-in for Rg.Plugins.Popup's PopupNavigation: the stack of popups shown over the app's pages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        sealed class PopupStackNavigation : IPopupNavigation
        {
            readonly List<PopupPage> stack = new List<PopupPage>();

            public PopupStackNavigation()
            {
                PopupStack = new ReadOnlyCollection<PopupPage>(stack);
            }

            public IReadOnlyList<PopupPage> PopupStack { get; }

            /// <summary>
            /// The animate flag is ignored and nothing is drawn. The page only joins the list and
            /// gets Appearing, where the library also animates it on screen.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                // Parented to the application, so the popup finds the app's resources and styles.
                page.Parent = Application.Current;
                stack.Add(page);
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                if (stack.Count == 0)
                    return Task.FromException(new InvalidOperationException("There is no popup to close."));

                var page = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                page.SendDisappearing();
                page.Parent = null;
                return Task.CompletedTask;
            }
        }
    }
}
