/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in XAML.
 */
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace AppName
{
    public partial class ArticleColumnItemTemplate : ContentView
    {
        /// <summary>
        /// Without InitializeComponent, the XAML content is never built.
        /// </summary>
        public ArticleColumnItemTemplate() => InitializeComponent();
    }
}
