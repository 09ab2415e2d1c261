/*
 * Defines a XAML-compiled content view whose layout comes from its paired XAML markup.
 */
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleCommentItemTemplate : ContentView
    {
        public ArticleCommentItemTemplate()
        {
            // Builds the XAML-defined children; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
