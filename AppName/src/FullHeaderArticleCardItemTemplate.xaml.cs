/*
 * Code-behind for a content view whose whole layout is declared in its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullHeaderArticleCardItemTemplate : ContentView
    {
        public FullHeaderArticleCardItemTemplate()
        {
            // Builds the XAML-declared child views, so this must run before they are used.
            InitializeComponent();
        }
    }
}
