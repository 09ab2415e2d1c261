/*
 * Code-behind for a reusable XAML view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDetailItemTemplate : ContentView
    {
        public ContactDetailItemTemplate()
        {
            // Builds the controls from the paired XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
