/*
 * Code-behind for a XAML-defined ContentView whose constructor only loads its markup.
 */
using AppName.Core;
using Xamarin.Forms;

namespace AppName
{
    public partial class ArticleBrowserCardItemTemplate : ContentView
    {
        public ArticleBrowserCardItemTemplate()
        {
            InitializeComponent();
        }
    }
}
