/*
 * A popup page that shows a bindable message and closes itself by popping the top page off the
 * shared popup navigation stack.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPopup : PopupPage
    {
        /// <summary>
        /// The message defaults to an empty string and binds one way, so changes from the source
        /// update the popup but are never written back.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty MessageProperty = Xamarin.Forms.BindableProperty.Create(nameof(Message), typeof(string), typeof(NotificationPopup), string.Empty, Xamarin.Forms.BindingMode.OneWay);

        public string Message
        {
            get => (string) GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public NotificationPopup()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, System.EventArgs e)
        {
            // Removes the topmost popup; the returned task is not awaited.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
