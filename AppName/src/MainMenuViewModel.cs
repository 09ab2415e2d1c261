/*
 * Backs the side menu with a list of entries, each holding a delegate that opens its screen, and a
 * selection property that runs that delegate. The constructor stores the navigation and the
 * root-replacing callback that every delegate receives. It then builds four entries that replace
 * the root page and appends the entries from SamplesCatalog.Samples after them. Selecting an entry
 * opens it and resets the selection to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AppName.GalmeniaViews;
using AppName.GalmeniaViews.MenuPage;
using GalaSoft.MvvmLight;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A row of the side menu: its glyph, its name and how its screen is opened.
    /// </summary>
    public class MainMenuEntry
    {
        public string Name { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// Gets the navigation stack and the root-replacing callback; entries made by Root ignore
        /// the navigation and return an already completed task.
        /// </summary>
        public Func<INavigation, Action<Page>, Task> Open { get; set; }
    }

    public class MainMenuViewModel : ObservableObject
    {
        readonly INavigation navigation;
        readonly Action<Page> openPageAsRoot;
        MainMenuEntry selectedItem;

        public MainMenuViewModel(INavigation navigation, Action<Page> openPageAsRoot)
        {
            this.navigation = navigation;
            this.openPageAsRoot = openPageAsRoot;
            MainMenuEntries = new List<MainMenuEntry>
            {
                Root("خانه", "\ue88a", () => new NavigationPage(new HomePage { Title = "خانه" }) { BarBackgroundColor = Color.FromHex("#5794ff") }),
                Root("تغییر رمز", "\ue897", () => new ChangePassword()),
                Root("تائید ایمیل", "\ue0be", () => new ConfirmEmail()),
                Root("تائید شماره موبایل", "\ue0cd", () => new ConfirmMobile()),
            };
            MainMenuEntries.AddRange(SamplesCatalog.Samples);
        }

        public List<MainMenuEntry> MainMenuEntries { get; }

        /// <summary>
        /// Choosing a row opens its screen; the selection is then cleared so the row can be chosen again.
        /// </summary>
        public MainMenuEntry MainMenuSelectedItem
        {
            get => selectedItem;
            set
            {
                Set(ref selectedItem, value);
                if (value == null)
                    return;
                value.Open(navigation, openPageAsRoot);
                // Setting null raises the change so a bound list drops its highlight; the null
                // check above stops this call from recursing further.
                MainMenuSelectedItem = null;
            }
        }

        /// <summary>
        /// A new page is created on every selection, not once, and handed to openAsRoot.
        /// </summary>
        static MainMenuEntry Root(string name, string icon, Func<Page> create) =>
            new MainMenuEntry { Name = name, Icon = icon, Open = (nav, openAsRoot) => { openAsRoot(create()); return Task.CompletedTask; } };
    }
}
