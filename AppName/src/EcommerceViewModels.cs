using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace AppName
{
    public class ProductData
    {
        public string Image { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
        public double Price { get; set; }
        public string Description { get; set; }
        public double RatingMax { get; set; }
        public double RatingValue { get; set; }
    }

    public class FlowProductData : ProductData
    {
        public bool IsNew { get; set; }
        public bool IsFavorite { get; set; }
        public FormattedString FormattedDescription { get; set; }
        public List<ProductColor> ColorsList { get; set; }
        public string ProductDescription => Description;
    }

    /// <summary>
    /// The product in one of its colours: the colour, the picture in it and the name it goes by,
    /// with the product it belongs to for the "show more" part.
    /// </summary>
    public class ProductColor
    {
        public string Color { get; set; }
        public double Opacity { get; set; } = 1;
        public string Source { get; set; }
        public string ProductName { get; set; }
        public FlowProductData Product { get; set; }
        public string ProductShowMore => Resx.AppResources.ButtonMore;
    }

    public class ProductCategory
    {
        public string Name { get; set; }
        public List<FlowProductData> Content { get; set; }
    }

    /// <summary>
    /// A way of shipping and its cost (Description).
    /// </summary>
    public class ShippingOption
    {
        public string Option { get; set; }
        public double Description { get; set; }
    }

    /// <summary>
    /// An order on its way; Progress runs from 0 to 1, where 1 is delivered.
    /// </summary>
    public class Shipment
    {
        public string Id { get; set; }
        public double Progress { get; set; }
        public string Time { get; set; }
        public double Weight { get; set; }
        public double Price { get; set; }
    }

    public class EcommerceMainViewModel
    {
        public EcommerceMainViewModel()
        {
            var data = SampleData.Load<JObject>("EcommerceMainPage.xaml");
            Banner = (string)data["Banner"];
            HighlightedProducts = data["HighlightedProducts"].ToObject<List<FlowProductData>>();
            Categories = data["Categories"].ToObject<List<ProductCategory>>();
        }

        public string Banner { get; }
        public List<FlowProductData> HighlightedProducts { get; }
        public List<ProductCategory> Categories { get; }
    }

    public class ProductsCatalogViewModel
    {
        public ProductsCatalogViewModel(string pageFileName) => List = SampleData.Load<List<ProductData>>(pageFileName);

        public List<ProductData> List { get; }
    }

    /// <summary>
    /// A product on its own page: add to cart as often as wanted, then buy them all; the button with
    /// parameter "True" puts the product in the wish list or takes it out.
    /// </summary>
    public class ProductDetailViewModel : ObservableObject
    {
        int productInWishlist, inCart;

        public ProductDetailViewModel(FlowProductData product, INavigation navigation)
        {
            Product = product;
            product?.ColorsList?.ForEach(color => color.Product = product);
            GoBackCommand = new Command(async () => await navigation.PopAsync());
            AddToCartCommand = new Command<string>(toWishlist =>
            {
                if (toWishlist == bool.TrueString)
                    ProductInWishlist = 1 - ProductInWishlist;
                else
                    inCart++;
            });
            BuyNowCommand = new Command(async () => await navigation.PushAsync(new CheckoutPage(Product, Math.Max(1, inCart))));
        }

        public FlowProductData Product { get; }
        public string IconFavText => "Favorite";

        public int ProductInWishlist
        {
            get => productInWishlist;
            private set => Set(ref productInWishlist, value);
        }

        public ICommand GoBackCommand { get; }
        public ICommand AddToCartCommand { get; }
        public ICommand BuyNowCommand { get; }
    }

    /// <summary>
    /// The order of a product: the total is the price of the quantity plus the cost of the chosen shipping.
    /// </summary>
    public class CheckoutViewModel : ObservableObject
    {
        object optionSelected;

        public CheckoutViewModel(FlowProductData product, int quantity)
        {
            var data = SampleData.Load<JObject>("CheckoutPage.xaml");
            Product = product ?? data["Product"].ToObject<FlowProductData>();
            Quantity = quantity;
            ShippingOptions = data["ShippingOptions"].ToObject<List<ShippingOption>>();
            ShippingAddress = (string)data["ShippingAddress"];
            PaymentMethod = (string)data["PaymentMethod"];
        }

        public FlowProductData Product { get; }
        public int Quantity { get; }
        public List<ShippingOption> ShippingOptions { get; }
        public string ShippingAddress { get; }
        public string PaymentMethod { get; }

        public object OptionSelected
        {
            get => optionSelected;
            set
            {
                if (Set(ref optionSelected, value))
                    RaisePropertyChanged(nameof(Total));
            }
        }

        public double Total => Product.Price * Quantity + ((OptionSelected as ShippingOption)?.Description ?? 0);
    }

    public class ShippingDetailViewModel
    {
        public ShippingDetailViewModel()
        {
            All = SampleData.Load<List<Shipment>>("ShippingDetailPage.xaml");
            InTransit = All.Where(s => s.Progress < 1).ToList();
            Closed = All.Where(s => s.Progress >= 1).ToList();
        }

        public List<Shipment> All { get; }
        public List<Shipment> InTransit { get; }
        public List<Shipment> Closed { get; }
    }
}
