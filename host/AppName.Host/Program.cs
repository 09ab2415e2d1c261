/*
 * Runs the app headless. Setup prepares the stub platform, the device identification, the popup
 * overlay and the server address. Main starts the app and waits up to ten seconds for a main page,
 * then reads one command per line from standard input. Each command acts on the page current at
 * that moment, and the screen is printed afterwards. Unknown commands print the help text and skip
 * the printing. A thrown exception prints its message and the loop goes on. Print waits for the
 * screen text to settle before writing new dialogs and the screen, then a separator.
 */
using System;
using System.Linq;
using AppName.Services;
using FormsHost;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace AppName.Host
{
    /// <summary>
    /// The phone's part: sets up the stand-in platform, starts the app and plays a touch screen
    /// from the commands read on standard input.
    /// </summary>
    public static class Program
    {
        public static void Setup()
        {
            StubPlatform.Init();
            DependencyService.Register<IDevice, HostDevice>();
            // Gives the stub the topmost popup as the overlay, or null while no popup is open.
            StubPlatform.Overlay = () => PopupNavigation.Instance.PopupStack.LastOrDefault();
            var url = Environment.GetEnvironmentVariable("APPNAME_API_URL");
            // An unset or empty variable both fall back to the local default.
            App._strUrl = string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/api/website" : url;
        }

        public static void Main()
        {
            Setup();
            var app = StubPlatform.Start(new App());
            StubPlatform.RunUntil(() => app.MainPage != null, TimeSpan.FromSeconds(10));
            Print(app);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Splits at the first space only, so "type email a b" gives "type" and "email a
                // b"; Trim and RemoveEmptyEntries make a blank line give no parts.
                var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                var arg = parts.Length > 1 ? parts[1] : "";
                // Taken before the switch, so every command addresses the page that was showing
                // when it was read.
                var page = StubPlatform.CurrentPage(app);
                try
                {
                    switch (parts[0])
                    {
                        case "quit":
                            return;
                        case "type":
                            var typed = arg.Split(' ', 2);
                            // Looks the name up in the page's name scope; only input views such as
                            // entries and editors take typed text.
                            if (page.FindByName<object>(typed[0]) is InputView input)
                                StubPlatform.Type(input, typed.Length > 1 ? typed[1] : "");
                            else
                                Console.WriteLine("no entry " + typed[0]);
                            break;
                        case "tap":
                            Touch(StubPlatform.Find(page, arg), arg);
                            break;
                        case "row":
                            var row = arg.Split(' ', 2);
                            // "row 2 Delete" looks for "Delete" within row 2, and "row 2" taps the
                            // row itself; a non-numeric row makes int.Parse throw, which the catch
                            // reports.
                            if (row.Length > 1)
                                Touch(StubPlatform.Find(page, row[1], int.Parse(row[0])), arg);
                            else if (!StubPlatform.TapRow(page, int.Parse(arg)))
                                Console.WriteLine("no row " + arg);
                            break;
                        case "pick":
                            var picked = arg.Split(' ', 2);
                            // The item text may hold spaces, since only the first space splits it
                            // from the picker's name.
                            if (!(StubPlatform.Find(page, picked[0]) is Picker picker) || !StubPlatform.Pick(picker, picked.Length > 1 ? picked[1] : ""))
                                Console.WriteLine("nothing to pick: " + arg);
                            break;
                        case "menu":
                            if (app.MainPage is MasterDetailPage shell)
                                shell.IsPresented = true;
                            break;
                        case "back":
                            // The top popup closes before any page goes back; its PopAsync is not
                            // awaited, and Print then runs the stub loop before reading the
                            // screen.
                            if (PopupNavigation.Instance.PopupStack.Count > 0)
                                PopupNavigation.Instance.PopAsync();
                            else
                                StubPlatform.Back(app);
                            break;
                        default:
                            Console.WriteLine("commands: type <name> <text>, tap <text or name>, row <n>, row <n> <text or name>, pick <name> <item>, menu, back, quit");
                            // Skips Print, so the help text is not followed by a screen dump.
                            continue;
                    }
                    Print(app);
                }
                catch (Exception ex)
                {
                    // After a failure no screen is printed, even if the command changed it
                    // partway.
                    Console.WriteLine("[error] " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Touches what was found, or says why nothing happened.
        /// </summary>
        static void Touch(Element target, string what)
        {
            if (target == null)
                Console.WriteLine("nothing to tap: " + what);
            else if (!StubPlatform.Tap(target))
                Console.WriteLine("cannot tap: " + what);
        }

        /// <summary>
        /// Waits until the screen has stood still for a moment (answers from the server included), then prints it.
        /// </summary>
        static void Print(Application app)
        {
            string last = null;
            var still = DateTime.UtcNow;
            var end = DateTime.UtcNow.AddSeconds(10);
            while (DateTime.UtcNow < end)
            {
                // Each pass lets the stub platform run for 100 ms, so pending work and server
                // answers can land before the screen is read again.
                StubPlatform.RunUntil(() => false, TimeSpan.FromMilliseconds(100));
                var now = string.Join("\n", StubPlatform.Screen(StubPlatform.CurrentPage(app)));
                // Needs the same text for more than 600 ms: starting from null, the first change
                // comes at about 0.1 s and the break at about 0.8 s at the earliest; if the text
                // never settles, whatever was last seen is printed after 10 s.
                if (now != last) { last = now; still = DateTime.UtcNow; }
                else if (DateTime.UtcNow - still > TimeSpan.FromMilliseconds(600)) break;
            }
            lock (StubPlatform.Dialogs)
            {
                // Writes only the dialogs added since the previous print; shownDialogs holds how
                // many were already written and is updated under the same lock.
                foreach (var dialog in StubPlatform.Dialogs.Skip(shownDialogs))
                    Console.WriteLine(dialog);
                shownDialogs = StubPlatform.Dialogs.Count;
            }
            Console.WriteLine(last);
            Console.WriteLine("----");
        }

        /// <summary>
        /// Starts at 0, so the first print writes every dialog recorded so far.
        /// </summary>
        static int shownDialogs;
    }

    /// <summary>
    /// What a phone head gives as this device's identification.
    /// </summary>
    public class HostDevice : IDevice
    {
        /// <summary>
        /// Machine name and OS version text joined by a slash.
        /// </summary>
        public string GetIden() => Environment.MachineName + "/" + Environment.OSVersion;
    }
}
