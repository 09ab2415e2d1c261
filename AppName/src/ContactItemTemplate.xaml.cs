/*
 * Code-behind for a XAML content view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactItemTemplate : ContentView
    {
        public ContactItemTemplate()
        {
            // Builds the view from its XAML; nothing it defines exists before this call.
            InitializeComponent();
        }
    }
}
