/*
 * Code-behind for a XAML-defined view that loads its markup when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class ArticlesBrowserHeaderItemTemplate : ContentView
    {
        public ArticlesBrowserHeaderItemTemplate()
        {
            // Builds the child views declared in the paired XAML.
            InitializeComponent();
        }
    }
}
