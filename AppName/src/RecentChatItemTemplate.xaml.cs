/*
 * Content view whose layout comes from its paired XAML markup.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class RecentChatItemTemplate : ContentView
    {
        public RecentChatItemTemplate()
        {
            // Builds the XAML-declared child elements for this view.
            InitializeComponent();
        }
    }
}
