/*
 * Grid cell view whose tap handler opens a page for its bound product on the navigation stack.
 */
using AppName.Core;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductGridItemTemplate : ContentView
    {
        public ProductGridItemTemplate()
        {
            InitializeComponent();
        }

        async void OnProductTapped(object sender, EventArgs e)
        {
            // The as cast passes null, not an exception, when the binding context is not
            // ProductData.
            ProductItemViewPage page = new ProductItemViewPage(BindingContext as ProductData);
            await this.Navigation.PushAsync(page);

        }
    }
}
