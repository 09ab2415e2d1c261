/*
 * Code-behind for a content view whose layout InitializeComponent builds from its markup.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class FriendItemTemplate : ContentView
    {
        public FriendItemTemplate()
        {
            InitializeComponent();
        }
    }
}
