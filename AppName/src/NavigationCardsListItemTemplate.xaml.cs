/*
 * Code-behind for a XAML-defined content view, compiled at build time, whose constructor only
 * loads its markup.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationCardsListItemTemplate : Xamarin.Forms.ContentView
    {
        public NavigationCardsListItemTemplate()
        {
            // Builds the view from its XAML, so named child elements exist only after this call.
            InitializeComponent();
        }
    }
}
