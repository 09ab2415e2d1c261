/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatTimelineIncomingItemTemplate : ContentView
    {
        public ChatTimelineIncomingItemTemplate()
        {
            // Builds the XAML-defined children; named elements are unset before this call.
            InitializeComponent();
        }
    }
}
