/*
 * Compiled XAML page whose bindings read a view model built from one product and this page's
 * navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductDetailPage : ContentPage
	{
		public ProductDetailPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chaining to this() builds the XAML controls before the binding context is assigned.
		/// </summary>
		public ProductDetailPage(FlowProductData product) : this()
		{
			BindingContext = new ProductDetailViewModel(product, Navigation);
		}
	}
}
