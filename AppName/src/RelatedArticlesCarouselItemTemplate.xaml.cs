/*
 * ContentView whose layout comes from compiled XAML markup, loaded when an instance is
 * constructed.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RelatedArticlesCarouselItemTemplate : ContentView
    {
        public RelatedArticlesCarouselItemTemplate()
        {
            // Builds the elements declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
