/*
 * Xamarin.Forms page whose constructor only builds its XAML-declared layout through
 * InitializeComponent.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class ProductOrderPage : ContentPage
    {
        public ProductOrderPage()
        {
            InitializeComponent();
        }
    }
}
