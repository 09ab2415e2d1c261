/*
 * Tests the shared controls, markup extensions and converters of AppName.Core, mostly by loading
 * small XAML snippets through Xaml, and checks a few app pages opened from the menu. Xaml wraps a
 * body in a ContentView that declares the Ns prefixes. Show sets a new ContentPage holding the
 * view as MainPage with the given binding context, then pumps the stub platform. After that, Lines
 * reads the screen without its first line and without blank lines. The nested Checkout, Social,
 * Shipments and Order types are the binding contexts of those views. The orientation test puts the
 * idiom and orientation back in a finally block.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AppName.Core;
using FormsHost;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xunit;

namespace AppName.Tests
{
    public class CoreRulesTests : AppSession
    {
        /// <summary>
        /// The constant declares the default Forms namespace, the x: XAML namespace and grial:
        /// mapped to AppName.Core, so snippets can use those prefixes without declaring them.
        /// </summary>
        const string Ns = "xmlns=\"http://xamarin.com/schemas/2014/forms\" xmlns:x=\"http://schemas.microsoft.com/winfx/2009/xaml\" "
            + "xmlns:grial=\"clr-namespace:AppName.Core;assembly=AppName.Core\"";

        public CoreRulesTests(ApiFixture api) : base(api) { }

        [Theory]
        [InlineData("StringEmail", false, "Email")]
        [InlineData("StringSkip", true, "SKIP")]
        [InlineData("NoSuchKey", false, "NoSuchKey")]
        public void TranslateGivesTheTextOfTheKeyInXamlAndInCode(string key, bool upper, string text)
        {
            Start();
            var converter = upper ? ", Converter={StaticResource ToUpperConverter}" : "";
            // Doubled braces in the interpolated string become single braces in the XAML.
            // ToUpperConverter is not declared in the snippet, so the StaticResource lookup must
            // find it in resources outside it.
            var fromXaml = (Label)Xaml($"<Label Text=\"{{grial:Translate Key={key}{converter}}}\" />").Content;
            var fromCode = new Label();
            var translate = new TranslateExtension { Key = key, Converter = upper ? new ToUpperConverter() : null };
            // ProvideValue is called with no service provider and must still give the same Binding
            // as the XAML path.
            fromCode.SetBinding(Label.TextProperty, ((IMarkupExtension<Binding>)translate).ProvideValue(null));
            // Both labels get a plain object as context so their bindings apply. The text comes
            // from the key, not from the context.
            fromXaml.BindingContext = fromCode.BindingContext = new object();
            // An unknown key gives the key itself back, as the NoSuchKey case expects.
            Assert.Equal(new[] { text, text }, new[] { fromXaml.Text, fromCode.Text });
        }

        // The markup of ConfirmEmail's button, EmptyStatePage, TaskOverviewPage and WalkthroughVariantStepItemTemplate;
        // each case starts in the other orientation and turns the device.
        [Theory]
        [InlineData(TargetIdiom.Phone, false, -1d, false, 90d, true, 70d)]
        [InlineData(TargetIdiom.Phone, true, 200d, true, 50d, false, 0d)]
        [InlineData(TargetIdiom.Tablet, false, -1d, false, 90d, true, 0d)]
        [InlineData(TargetIdiom.Tablet, true, 400d, true, 80d, false, 0d)]
        [InlineData(TargetIdiom.Desktop, true, -1d, false, 90d, false, 0d)]
        public void OrientationExtensionsPickTheCaseOrLeaveTheDefault(TargetIdiom idiom, bool landscape, double width, bool centered, double fontSize, bool visible, double margin)
        {
            Start();
            Device.SetIdiom(idiom);
            // The snippet loads in the orientation opposite the case's, so each extension must
            // update when the device turns, not only read the orientation at load.
            Device.Info.CurrentOrientation = landscape ? DeviceOrientation.Portrait : DeviceOrientation.Landscape;
            try
            {
                var view = Xaml("<StackLayout>"
                    + "<Button WidthRequest=\"{grial:OnOrientationDouble LandscapePhone=200, LandscapeTablet=400}\" "
                    + "HorizontalOptions=\"{grial:OnOrientationLayoutOptions PortraitPhone=Fill, LandscapePhone=Center, PortraitTablet=Fill, LandscapeTablet=Center}\" />"
                    + "<Label FontSize=\"{grial:OnOrientationInt Default=90, LandscapePhone=50, LandscapeTablet=80}\" "
                    + "IsVisible=\"{grial:OnOrientationBool Portrait=true, Landscape=false}\" "
                    + "Margin=\"{grial:OnOrientationThickness PortraitPhone='70,0,70,0', Landscape='0'}\" />"
                    + "</StackLayout>");
                Device.Info.CurrentOrientation = landscape ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
                var button = (Button)((StackLayout)view.Content).Children[0];
                var label = (Label)((StackLayout)view.Content).Children[1];
                // In the Desktop case only the idiom-free keys apply. Landscape=false hides the
                // label and Landscape='0' zeroes the margin. WidthRequest stays -1, options stay
                // Fill and the font size falls back to Default=90.
                Assert.Equal(width, button.WidthRequest);
                Assert.Equal(centered ? LayoutOptions.Center : LayoutOptions.Fill, button.HorizontalOptions);
                Assert.Equal(fontSize, label.FontSize);
                Assert.Equal(visible, label.IsVisible);
                Assert.Equal(margin, label.Margin.Left);
            }
            finally
            {
                // Phone and portrait are set back whether or not an assertion failed.
                Device.SetIdiom(TargetIdiom.Phone);
                Device.Info.CurrentOrientation = DeviceOrientation.Portrait;
            }
        }

        // Set up as CheckoutPage sets up its shipping options.
        [Fact]
        public void RepeaterSelectsTheFirstOptionThenTheTappedOne()
        {
            var options = new Checkout { ShippingOptions = new List<string> { "Standard", "Express", "Overnight" } };
            var repeater = new Repeater();
            repeater.SetBinding(Repeater.ItemsSourceProperty, new Binding("ShippingOptions"));
            repeater.SetValue(Repeater.SelectionModeProperty, RepeaterSelectionMode.Single);
            // Single selection with First as initial selection makes the repeater choose the first
            // item itself. It pushes that item through the TwoWay binding into OptionSelected
            // before any tap.
            repeater.SetValue(Repeater.InitialSelectionProperty, RepeaterInitialSelection.First);
            repeater.SetValue(Repeater.OrientationProperty, RepeaterOrientation.Vertical);
            repeater.SetBinding(Repeater.SelectedItemProperty, new Binding("OptionSelected", BindingMode.TwoWay));
            repeater.SetValue(Repeater.ItemTemplateProperty, Template("{0}"));
            // Unselected items draw as the plain string and the selected one with an "[x] "
            // prefix, so Lines shows which item is selected.
            repeater.SetValue(Repeater.SelectedItemTemplateProperty, Template("[x] {0}"));
            Show(repeater, options);
            Assert.Equal("Standard", options.OptionSelected);
            Assert.Equal(new[] { "[x] Standard", "Express", "Overnight" }, Lines());
            // Tapping moves the selection: Standard goes back to the plain template and Express
            // takes the prefix.
            Tap("Express");
            Assert.Equal("Express", options.OptionSelected);
            Assert.Equal(new[] { "Standard", "[x] Express", "Overnight" }, Lines());
        }

        // The markup of TabControlBottomPlacementSamplePage with the colours of a tab style.
        [Fact]
        public void TabControlShowsTheSelectedTabAndSwitchesOnATap()
        {
            Start();
            // The Translate keys give the tab texts "Friends" and "Chat timeline". The ListViews
            // bind Friends and Messages from Social.
            var view = Xaml("<grial:TabControl TabStripPlacement=\"Bottom\">"
                + "<grial:TabControl.TabItemStyle><Style TargetType=\"grial:TabItem\">"
                + "<Setter Property=\"TextColor\" Value=\"Gray\" /><Setter Property=\"TextColorSelected\" Value=\"Red\" /></Style></grial:TabControl.TabItemStyle>"
                + "<grial:TabItem BadgeText=\"7\" IconText=\"&#xEA23;\" Text=\"{grial:Translate TabItemTextFriends}\"><ListView ItemsSource=\"{Binding Friends}\" /></grial:TabItem>"
                + "<grial:TabItem IconText=\"&#xE944;\" Text=\"{grial:Translate PageTitleChatTimeline}\"><ListView ItemsSource=\"{Binding Messages}\" /></grial:TabItem>"
                + "</grial:TabControl>");
            Show(view, new Social());
            var tabs = ((TabControl)view.Content).Tabs;
            // Only the selected tab's content is drawn: first the friends rows, then the tab
            // strip, which comes after them because it is placed at the bottom.
            Assert.Equal(new[] { "[row 1] Ann", "[row 2] Bob", "Friends", "Chat timeline" }, Lines());
            Tap("Chat timeline");
            Assert.Equal(new[] { "[row 1] Hello", "Friends", "Chat timeline" }, Lines());
            Assert.Equal(new[] { false, true }, tabs.Select(t => t.IsSelected));
            // CurrentTextColor follows the tab style: Gray for the unselected tab and Red for the
            // selected one.
            Assert.Equal(new[] { Color.Gray, Color.Red }, tabs.Select(t => t.CurrentTextColor));
        }

        // Columns styled as ShippingDetailPage styles them: all sortable, each with its path, header and format.
        [Fact]
        public void DataGridSortsByTheTappedHeaderAndReversesOnTheNextTap()
        {
            // This base style is shared by both columns through BasedOn. It makes them sortable
            // and sets the two sort icon glyphs.
            var sortable = new Style(typeof(DataGridColumn));
            sortable.Setters.Add(new Setter { Property = DataGridColumn.IsSortableProperty, Value = true });
            sortable.Setters.Add(new Setter { Property = DataGridColumn.DescendingSortIconTextProperty, Value = "\uE93B" });
            sortable.Setters.Add(new Setter { Property = DataGridColumn.AscendingSortIconTextProperty, Value = "\uE93E" });
            var grid = new DataGrid();
            grid.SetValue(DataGrid.SelectionModeProperty, DataGridSelectionMode.TappedLargerText);
            grid.SetBinding(DataGrid.ItemsSourceProperty, new Binding("All"));
            // Id has no format, so the raw value is shown. Price uses "${0:0.00}", so 12.5 is
            // shown as "$12.50".
            foreach (var (path, header, format) in new[] { ("Id", "Order ID", null), ("Price", "Price", "${0:0.00}") })
            {
                var style = new Style(typeof(DataGridColumn)) { BasedOn = sortable };
                style.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = path });
                style.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = header });
                style.Setters.Add(new Setter { Property = DataGridColumn.StringFormatProperty, Value = format });
                grid.ColumnDefinitions.Add(new DataGridColumn { Style = style });
            }
            Show(grid, new Shipments());
            // Price cells are picked out as the lines that start with "$".
            string[] Prices() => Lines().Where(l => l.StartsWith("$")).ToArray();
            // Rows start in the Shipments order C3, A1, B2, hence 12.50, 40.00, 3.00.
            Assert.Equal(new[] { "$12.50", "$40.00", "$3.00" }, Prices());
            Tap("Price");
            Assert.Equal(new[] { "$3.00", "$12.50", "$40.00" }, Prices());
            // The first tap sorts ascending and puts the ascending glyph on the line after the
            // header text.
            Assert.Contains("Price\n\uE93E", Screen);
            // A second tap on the same header reverses the order and swaps in the descending
            // glyph.
            Tap("Price");
            Assert.Equal(new[] { "$40.00", "$12.50", "$3.00" }, Prices());
            Assert.Contains("Price\n\uE93B", Screen);
            Tap("Order ID");
            // The two-character lines are the ids. Sorting by them gives A1, B2, C3, and each
            // price follows its row: 40.00, 3.00, 12.50.
            Assert.Equal(new[] { "A1", "B2", "C3" }, Lines().Where(l => l.Length == 2).ToArray());
            Assert.Equal(new[] { "$40.00", "$3.00", "$12.50" }, Prices());
        }

        // An emptied entry shows no error (the pages fill it with "" when nothing is stored); the mobile is checked
        // in the ASCII digits that the page's ulong.TryParse takes.
        [Theory]
        [InlineData("تائید ایمیل", "txtEmail", "Please enter a valid email", "ali@mail", "ali@mail.com")]
        [InlineData("تائید شماره موبایل", "txtMobile", "Please enter a valid mobile number", "۰۹۱۲۳۴۵۶۷۸۹", "09123456789")]
        public void ConfirmPagesShowTheErrorOnlyWhileTheEntryIsWrong(string menu, string entry, string error, string wrong, string right)
        {
            OpenFromMenu(menu);
            // Type sets the named entry's text, and the error must show at once for the wrong
            // value.
            Type(entry, wrong);
            Assert.Contains(error, Screen);
            Type(entry, right);
            Assert.DoesNotContain(error, Screen);
            Type(entry, "");
            Assert.DoesNotContain(error, Screen);
        }

        [Fact]
        public void ChangePasswordShowsTheMismatchUntilBothEntriesAgree()
        {
            OpenFromMenu("تغییر رمز");
            const string error = "Passwords do not match";
            // With only the first entry filled, no mismatch is shown yet.
            Type("passwordEntry", "123456");
            Assert.DoesNotContain(error, Screen);
            Type("txtPassword", "12345");
            Assert.Contains(error, Screen);
            Type("txtPassword", "123456");
            Assert.DoesNotContain(error, Screen);
            // Changing the first entry after a match brings the error back, so the entries are
            // compared when either one changes.
            Type("passwordEntry", "654321");
            Assert.Contains(error, Screen);
        }

        // Declared as the item templates and ShippingDetailPage declare them.
        [Theory]
        [InlineData("grial:GreaterThanConverter x:TypeArguments='x:Double' Threshold='220' TrueValue='200' FalseValue='100'", 221, 200d)]
        [InlineData("grial:GreaterThanConverter x:TypeArguments='x:Double' Threshold='220' TrueValue='200' FalseValue='100'", 220d, 100d)]
        [InlineData("grial:GreaterThanOrEqualConverter x:TypeArguments='x:String' TrueValue='ok' FalseValue='error'", 0, "ok")]
        [InlineData("grial:GreaterThanOrEqualConverter x:TypeArguments='x:String' TrueValue='ok' FalseValue='error'", -0.5, "error")]
        [InlineData("grial:GreaterThanZeroConverter x:TypeArguments='x:Double' TrueValue='1' FalseValue='0.6'", 0.1, 1d)]
        [InlineData("grial:GreaterThanZeroConverter x:TypeArguments='x:Double' TrueValue='1' FalseValue='0.6'", 0, 0.6)]
        [InlineData("grial:GreaterThanZeroConverter x:TypeArguments='x:Double' TrueValue='1' FalseValue='0.6'", null, 0.6)]
        [InlineData("grial:LessThanZeroConverter x:TypeArguments='x:Double' TrueValue='1' FalseValue='0.6'", -2, 1d)]
        [InlineData("grial:LessThanZeroConverter x:TypeArguments='x:Double' TrueValue='1' FalseValue='0.6'", 0d, 0.6)]
        [InlineData("grial:BooleanToObjectConverter x:TypeArguments='FontAttributes' TrueValue='None' FalseValue='Bold'", true, FontAttributes.None)]
        [InlineData("grial:BooleanToObjectConverter x:TypeArguments='FontAttributes' TrueValue='None' FalseValue='Bold'", false, FontAttributes.Bold)]
        [InlineData("grial:LessThanConverter Threshold='1'", 0.99, true)]
        [InlineData("grial:LessThanConverter Threshold='1'", 1d, false)]
        [InlineData("grial:GreaterThanOrEqualConverter Threshold='1'", 1d, true)]
        [InlineData("grial:GreaterThanOrEqualConverter Threshold='1'", 0.99, false)]
        [InlineData("grial:NegateBooleanConverter", true, false)]
        [InlineData("grial:NegateBooleanConverter", false, true)]
        [InlineData("grial:IsNotNullConverter", null, false)]
        [InlineData("grial:IsNotNullConverter", "x", true)]
        [InlineData("grial:IsNotEmptyStringConverter", "", false)]
        [InlineData("grial:IsNotEmptyStringConverter", "x", true)]
        [InlineData("grial:ToUpperConverter", "Skip", "SKIP")]
        public void ConvertersGiveTheValueOfTheirBranch(string declaration, object value, object expected)
        {
            // Each declaration is loaded as a keyed resource and converted with the invariant
            // culture. For example, GreaterThanConverter with Threshold 220 gives 200 for 221 but
            // 100 for exactly 220, so that comparison is strict.
            var converter = (IValueConverter)Xaml($"<ContentView.Resources><{declaration} x:Key='c' /></ContentView.Resources>").Resources["c"];
            // GreaterThanZeroConverter gives FalseValue 0.6 for null as well as for 0. Converters
            // declared without type arguments give bools, for example 0.99 is under
            // LessThanConverter's Threshold 1.
            Assert.Equal(expected, converter.Convert(value, typeof(object), null, CultureInfo.InvariantCulture));
        }

        // ProductsGridVariantPage groups products by 4; FeaturedMovieItemTemplate makes 2 positioned entries of a movie.
        [Fact]
        public void ListsSplitIntoGroupsAndOneItemIntoPositionedEntries()
        {
            // The parameter string gives the group size. Six numbers with "4" give groups 1–4 and
            // 5–6, and the last group is short.
            var groups = (IEnumerable)new ListToGroupsConverter().Convert(Enumerable.Range(1, 6).ToList(), typeof(object), "4", CultureInfo.InvariantCulture);
            Assert.Equal(new[] { "1234", "56" }, groups.Cast<ListToGroupsConverter.Group>().Select(g => string.Concat(g.List.Cast<int>())));
            var movie = new object();
            // With "2", the one object becomes 2 entries at positions 0 and 1, each holding that
            // very instance.
            var entries = ((IEnumerable)new OneToManyConverter().Convert(movie, typeof(object), "2", CultureInfo.InvariantCulture)).Cast<OneToManyConverter.Entry>().ToList();
            Assert.Equal(new[] { 0, 1 }, entries.Select(e => e.Position));
            Assert.All(entries, e => Assert.Same(movie, e.Value));
        }

        /// <summary>
        /// The body is parsed inside a ContentView root that declares the Ns prefixes. The loaded
        /// view is returned so tests can reach its Content or Resources.
        /// </summary>
        static ContentView Xaml(string body) => new ContentView().LoadFromXaml($"<ContentView {Ns}>{body}</ContentView>");

        static DataTemplate Template(string format) => new DataTemplate(() =>
        {
            var label = new Label();
            // The path "." binds each label to the item itself and formats it, so "[x] {0}" turns
            // "Express" into "[x] Express".
            label.SetBinding(Label.TextProperty, new Binding(".", stringFormat: format));
            return label;
        });

        void Show(View view, object context)
        {
            // Tests that did not call Start get an app here, and those that did keep theirs.
            if (app == null)
                Start();
            app.MainPage = new ContentPage { Content = view, BindingContext = context };
            // The stub platform is pumped after the page is set and before any Screen read.
            StubPlatform.Pump();
        }

        /// <summary>
        /// The first screen line and all empty lines are dropped, so the tests' arrays list only
        /// the drawn texts after it.
        /// </summary>
        string[] Lines() => Screen.Split('\n').Skip(1).Where(l => l.Length > 0).ToArray();

        public class Checkout
        {
            public List<string> ShippingOptions { get; set; }
            public object OptionSelected { get; set; }
        }

        public class Social
        {
            public string[] Friends { get; } = { "Ann", "Bob" };
            public string[] Messages { get; } = { "Hello" };
        }

        public record Order(string Id, double Price);

        public class Shipments
        {
            /// <summary>
            /// Neither ids nor prices are in order here, so each sort visibly reorders the rows.
            /// </summary>
            public Order[] All { get; } = { new Order("C3", 12.5), new Order("A1", 40), new Order("B2", 3) };
        }
    }
}
