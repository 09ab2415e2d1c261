/*
 * Reusable Xamarin.Forms view whose constructor builds its layout from the paired XAML.
 */
using AppName.Core;
using Xamarin.Forms;

namespace AppName
{
    public partial class ArticleClassicViewItemTemplate : ContentView
    {
        public ArticleClassicViewItemTemplate()
        {
            InitializeComponent();
        }
    }
}
