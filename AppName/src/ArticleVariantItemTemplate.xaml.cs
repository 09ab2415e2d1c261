/*
 * Code-behind for a Xamarin.Forms view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ArticleVariantItemTemplate : ContentView
  {

    public ArticleVariantItemTemplate()
    {
      // Builds the XAML-declared elements; named children stay null until this runs.
      InitializeComponent();
    }
  }
}
