/*
 * Code-behind for a content view whose layout and bindings all come from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullHeaderArticleGalleryItemTemplate : ContentView
    {
        public FullHeaderArticleGalleryItemTemplate()
        {
            // Creates the XAML-declared children, which do not exist until this call.
            InitializeComponent();
        }
    }
}
