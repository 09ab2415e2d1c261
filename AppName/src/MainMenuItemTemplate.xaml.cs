/*
 * Xamarin.Forms ContentView whose layout is declared in its XAML file.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class MainMenuItemTemplate : ContentView
    {
        public MainMenuItemTemplate()
        {
            // Builds the XAML-declared content before any named elements are used.
            InitializeComponent();
        }
    }
}
