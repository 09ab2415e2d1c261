/*
 * A Xamarin.Forms content view whose constructor only calls InitializeComponent to set itself up.
 */
namespace AppName
{
    public partial class ProductPurchaseCardTemplate : global::Xamarin.Forms.ContentView
    {
        public ProductPurchaseCardTemplate()
        {
            InitializeComponent();
        }
    }
}
