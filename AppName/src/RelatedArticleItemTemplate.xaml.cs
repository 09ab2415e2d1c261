/*
 * Code-behind whose constructor builds the view from its paired XAML markup.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class RelatedArticleItemTemplate
    {
        public RelatedArticleItemTemplate()
        {
            // Until this runs, elements declared in the XAML are not created.
            InitializeComponent();
        }
    }
}
