/*
 * Code-behind for a ContentView whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageItemTemplate : ContentView
    {
        public MessageItemTemplate()
        {
            // Builds the XAML-declared content into this view.
            InitializeComponent();
        }
    }
}
