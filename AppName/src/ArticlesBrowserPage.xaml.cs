/*
 * Code-behind for a Xamarin.Forms page: loads its compiled XAML layout, then binds it to a new
 * view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticlesBrowserPage : ContentPage
    {
        public ArticlesBrowserPage()
        {
            InitializeComponent();
            // Each page instance creates its own view model, so no binding state is shared between
            // pages.
            BindingContext = new ArticlesBrowserViewModel();
        }
    }
}
