/*
 * Walks the shop sample screens: it opens them from the menu, checks their product text, taps
 * tiles and buttons, and follows where they navigate. Several tests read the running total through
 * TotalShown, which expects the amount on the line right after a line reading Total. The checkout
 * and product detail tests depend on call order. Shipping taps change the total, and two cart
 * additions before the buy button give a quantity of two on checkout.
 */
using System.Linq;
using FormsHost;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class EcommerceTests : AppSession
    {
        public EcommerceTests(ApiFixture api) : base(api) { }

        /// <summary>
        /// The screen is split into lines and the one after Total is returned. If no line is
        /// exactly Total, IndexOf gives -1 and the first line comes back instead.
        /// </summary>
        string TotalShown()
        {
            var lines = Screen.Split('\n').ToList();
            return lines[lines.IndexOf("Total") + 1];
        }

        [Fact]
        public void EcommerceOpensModallyWithItsCategoriesAProductTapShowsItAndCloseLeaves()
        {
            OpenFromMenu("Ecommerce");
            WaitFor<EcommerceMainPage>();
            // The shop opens as exactly one modal navigation page, which the close icon later
            // removes.
            Assert.IsType<EcommerceNavigationPage>(app.MainPage.Navigation.ModalStack.Single());
            foreach (var text in new[] { "NEW SEASON", "Shoes", "Canvas Low", "$ 45", "Accessories", "BY Tempo", "$ 199.99" })
                Assert.Contains(text, Screen);
            Tap("Canvas Low");
            WaitFor<ProductDetailPage>();
            WaitForText("Everyday canvas sneaker.");
            Assert.Contains("Canvas Low White", Screen);
            Tap("close_icon.png");
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void ProductDetailShowsTheProductInEachColourAndShowMoreRevealsItsDescription()
        {
            OpenFromMenu("Product Detail Page");
            WaitFor<ProductDetailPage>();
            foreach (var text in new[] { "Trail Runner Red", "Trail Runner Navy", "COMPRAR" })
                Assert.Contains(text, Screen);
            // Only lines equal to the full description count, so a shortened preview line is not
            // counted.
            int DescriptionsShown() => Screen.Split('\n').Count(l => l == "Light running shoe with a grippy sole for rough paths.");
            Assert.Equal(1, DescriptionsShown());
            // More must stand as a whole line of its own before the show-more control is tapped.
            Assert.Contains("More", Screen.Split('\n'));
            Tap("showMore");
            // After showMore, the full description appears on a second line, so the count goes
            // from one to two.
            Assert.Equal(2, DescriptionsShown());
        }

        [Fact]
        public void ProductsGridTileOpensThatProduct()
        {
            OpenFromMenu("Products grid");
            WaitFor<ProductsGridPage>();
            foreach (var text in new[] { "25% off", "Leather Tote", "BY Highland", "Denim Jacket" })
                Assert.Contains(text, Screen);
            Tap("Wool Scarf");
            // The predicate waits for the item page of the tapped product, so an item page for any
            // other product does not end the wait.
            WaitFor<ProductItemViewPage>(p => p.Title == "Wool Scarf");
            Assert.Contains("BY Highland", Screen);
            Assert.Contains("$ 39.5", Screen);
            Assert.Contains("★★★★★", Screen);
            Assert.Contains("Soft lambswool scarf for cold days.", Screen);
        }

        [Fact]
        public void ProductsGridVariantShowsEachProductOnceInGroupsOfFourAndATileOpensIt()
        {
            OpenFromMenu("Products grid variant");
            WaitFor<ProductsGridVariantPage>();
            // Five products make a full group and one with a single product: the three empty cells stay hidden.
            Assert.Equal(new[] { "BY Lumen", "BY Kiln", "BY Papyr", "BY Tempo", "BY Kiln" }, Screen.Split('\n').Where(l => l.StartsWith("BY ")));
            Tap("Plant Pot");
            WaitFor<ProductItemViewPage>(p => p.Title == "Plant Pot");
            Assert.Contains("$ 22", Screen);
            Assert.Contains("Stoneware pot with a drainage saucer.", Screen);
        }

        [Fact]
        public void ProductOrderShowsTheOrderForm()
        {
            OpenFromMenu("Product order");
            WaitFor<ProductOrderPage>();
            // Only the presence of the field labels and the Buy button is checked, not their
            // order.
            foreach (var text in new[] { "Name", "Card number", "CVC", "Address line 1", "Zip code", "Country", "Notes", "Buy" })
                Assert.Contains(text, Screen);
        }

        [Fact]
        public void CheckoutTotalFollowsTheChosenShippingAndConfirmShowsTheShipments()
        {
            OpenFromMenu("Checkout");
            WaitFor<CheckoutPage>();
            foreach (var text in new[] { "City Backpack", "Quantity: 1", "Standard  (0)", "221 Market Street", "VISA **** 4242" })
                Assert.Contains(text, Screen);
            // Standard shipping costs 0, so the total is the item price of 120. Express adds 15
            // for 135, and Next day adds 25 for 145, replacing the earlier choice rather than
            // adding to it.
            Assert.Equal("$ 120", TotalShown());
            Tap("Express  (15)");
            Assert.Equal("$ 135", TotalShown());
            Tap("Next day  (25)");
            Assert.Equal("$ 145", TotalShown());
            Tap("Confirm order");
            WaitFor<ShippingDetailPage>();
        }

        [Fact]
        public void ShippingTabsShowAllInTransitAndClosedShipments()
        {
            OpenFromMenu("Shipping detail");
            // The predicate ignores the page and waits until the shipments, including a closed
            // order, appear in the screen text.
            WaitFor<ShippingDetailPage>(p => Screen.Contains("#10185"));
            // The first tab shows every kind of shipment, so in-transit and other orders appear
            // together with the progress value.
            foreach (var text in new[] { "Order ID", "#10231", "[progress] 0.25", "2 days", "3 lb", "$14.99", "#10198" })
                Assert.Contains(text, Screen);
            Tap("In transit");
            Assert.Contains("#10232", Screen);
            // Each tab filters the same list: In transit drops #10198, and Closed drops #10231.
            Assert.DoesNotContain("#10198", Screen);
            Tap("Closed");
            Assert.Contains("#10185", Screen);
            Assert.DoesNotContain("#10231", Screen);
        }

        [Fact]
        public void ProductDetailButtonsAddToCartBuyTheCartAndToggleTheWishList()
        {
            OpenFromMenu("Product Detail Page");
            var page = WaitFor<ProductDetailPage>();
            // The wish list button is the one whose CommandParameter is the string True.
            var wishlist = page.Descendants().OfType<Button>().Single(b => "True".Equals(b.CommandParameter));
            Assert.True(StubPlatform.Tap(wishlist));
            // Each tap toggles the wish list state, and the button's parent grid widens from one
            // column to two and back.
            Assert.Equal(2, Grid.GetColumnSpan((Grid)wishlist.Parent));
            Assert.True(StubPlatform.Tap(wishlist));
            Assert.Equal(1, Grid.GetColumnSpan((Grid)wishlist.Parent));
            Tap("AÑADIR AL CARRITO");
            Tap("AÑADIR AL CARRITO");
            Tap("COMPRAR");
            WaitFor<CheckoutPage>();
            Assert.Contains("Trail Runner", Screen);
            // Two additions before buying give quantity 2. At 89.9 each that makes 179.8, and
            // Express adds 15 for 194.8.
            Assert.Contains("Quantity: 2", Screen);
            Assert.Equal("$ 179.8", TotalShown());
            Tap("Express  (15)");
            Assert.Equal("$ 194.8", TotalShown());
        }

        [Fact]
        public void ProductDetailDescriptionRowIsSizedForThreeLines()
        {
            OpenFromMenu("Product Detail Page");
            var page = WaitFor<ProductDetailPage>();
            // The description label is the one limited to three lines.
            var description = page.Descendants().OfType<Label>().Single(l => l.MaxLines == 3);
            var medium = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            // The first row's height must equal three lines of medium text times the label's line
            // height, compared to six decimal places.
            Assert.Equal(3 * medium * description.LineHeight, ((Grid)description.Parent).RowDefinitions[0].Height.Value, 6);
        }
    }
}
