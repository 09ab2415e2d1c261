/*
 * Code-behind for a ContentView laid out in build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatTimelineOutgoingItemTemplate : ContentView
    {
        public ChatTimelineOutgoingItemTemplate()
        {
            // Creates the XAML-declared child elements.
            InitializeComponent();
        }
    }
}
