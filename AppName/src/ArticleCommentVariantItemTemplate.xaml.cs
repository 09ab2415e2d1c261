/*
 * Code-behind for a compiled XAML content view whose layout comes entirely from markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleCommentVariantItemTemplate : ContentView
    {
        public ArticleCommentVariantItemTemplate()
        {
            // Builds the XAML-declared children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
