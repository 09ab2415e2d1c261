/*
 * Builds the shipping detail page in code. It registers resources and styles on the page, then
 * assembles a grid holding a navigation bar, a background box and a three-tab control, where each
 * tab holds a five-column data grid. Column styles are stored in the page's Resources under string
 * keys, and CreateTab fetches them by key through FindStaticResource. Every registration therefore
 * has to happen before the first tab is built. The page title and tab headers come from bindings
 * produced by Translate, not from fixed strings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using AppName.Core;


namespace AppName
{
	public partial class ShippingDetailPage : ContentPage
	{
        /// <summary>
        /// FindStaticResource is called for the font families, the segmented tab style and every
        /// column style. It throws KeyNotFoundException when a key is missing, which aborts the
        /// rest of construction, so all resources are registered before the visual tree is built.
        /// </summary>
        private void InitializeComponent ()
        {
            var segmentedTabResources = new ResourceDictionary ();
            // Loads a XAML resource file embedded in this page's assembly into a separate
            // dictionary.
            segmentedTabResources.SetAndLoadSource (
                new Uri ("/Styles/TabControl/SegmentedTabResources.xaml;assembly=AppName", UriKind.RelativeOrAbsolute),
                "Styles/TabControl/SegmentedTabResources.xaml",
                typeof (ShippingDetailPage).GetTypeInfo ().Assembly,
                null);

            SetDynamicResource (VisualElement.BackgroundColorProperty, "BasePageColor");
            SetBinding (Page.TitleProperty, Translate ("PageTitleShippingDetail"));
            // Passing a ResourceDictionary to Add merges it into the page's resources instead of
            // storing it under a key. That lets later lookups, such as SegmentedTabStyle, find
            // entries defined in that file.
            Resources.Add (segmentedTabResources);

            // Added without a key, so it acts as an implicit style for every DataGrid in the
            // page's scope, including the three created in CreateTab.
            var dataGridStyle = new Style (typeof (DataGrid));
            dataGridStyle.Setters.Add (new Setter { Property = DataGrid.SelectedBackgroundColorProperty, Value = Color.FromHex ("#20BFE1FF") });
            dataGridStyle.Setters.Add (new Setter { Property = DataGrid.HeaderRowBackgroundColorProperty, Value = new DynamicResource ("DataGridHeaderRowBackgroundColor") });
            dataGridStyle.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource ("DataGridBackgroundColor") });
            dataGridStyle.Setters.Add (new Setter { Property = DataGrid.GridSeparatorVisibilityProperty, Value = DataGridSeparatorVisibility.None });
            dataGridStyle.Setters.Add (new Setter { Property = DataGrid.HeaderSeparatorVisibilityProperty, Value = DataGridSeparatorVisibility.None });
            Resources.Add (dataGridStyle);

            // Stored under a key, so it is not implicit; it reaches columns only through the
            // BasedOn references in the five column styles below.
            var baseColumnStyle = new Style (typeof (DataGridColumn));
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.IsSortableProperty, Value = true });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.SortIconsFontFamilyProperty, Value = FindStaticResource ("IconsFontFamily") });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.DescendingSortIconTextProperty, Value = "\uE93B" });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.AscendingSortIconTextProperty, Value = "\uE93E" });
            // The 0.1 star width is only a fallback. Each derived column style replaces it with a
            // fixed width of 120, 85, 80, 70 or 90, giving 445 units per row.
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength (0.1, GridUnitType.Star) });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextColorProperty, Value = new DynamicResource ("DataGridHeaderTextColor") });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextAlignmentProperty, Value = TextAlignment.Center });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderFontSizeProperty, Value = 14d });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderFontFamilyProperty, Value = FindStaticResource ("AppBoldFontFamily") });
            // A two-value Thickness means horizontal then vertical: 4 on the left and right, 14 on
            // the top and bottom. IdColumn overrides this with 14 on all sides.
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderPaddingProperty, Value = new Thickness (4d, 14d) });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellTextColorProperty, Value = new DynamicResource ("DataGridCellTextColor") });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellPaddingProperty, Value = new Thickness (14d) });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellFontSizeProperty, Value = 14d });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = (TextAlignment?)TextAlignment.Center });
            baseColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellVerticalAlignmentProperty, Value = DataGridVerticalAlignment.Center });
            Resources.Add ("BaseColumn", baseColumnStyle);

            // Both converters use a threshold of 1d and are registered by key, so anything
            // resolving these keys from the page's resources gets these same two instances.
            Resources.Add ("IncompleteConverter", new LessThanConverter { Threshold = 1d });
            Resources.Add ("CompleteConverter", new GreaterThanOrEqualConverter { Threshold = 1d });

            // A setter in a derived style wins over a BasedOn setter for the same property. This
            // style keeps the base fonts, colors and sorting but replaces header alignment,
            // padding and width.
            var idColumnStyle = new Style (typeof (DataGridColumn)) { BasedOn = baseColumnStyle };
            idColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Id" });
            idColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Order ID" });
            idColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextAlignmentProperty, Value = TextAlignment.Start });
            idColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderPaddingProperty, Value = new Thickness (14d) });
            idColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength (120) });
            // The cell content is not built here. Assigning LoadTemplate makes the template call
            // the loader's LoadDataTemplate whenever a cell is created. The loader receives the
            // enclosing objects from the template outward to the page, plus the page as root.
            var idCellTemplate = new DataTemplate ();
            var idCellTemplateSetter = new Setter { Property = DataGridColumn.CellTemplateProperty };
            var idCellTemplateLoader = new IdCellTemplateLoader ();
            idCellTemplateLoader.parentValues = new object[] { idCellTemplate, idCellTemplateSetter, idColumnStyle, this };
            idCellTemplateLoader.root = this;
            ((IDataTemplate)idCellTemplate).LoadTemplate = idCellTemplateLoader.LoadDataTemplate;
            idCellTemplateSetter.Value = idCellTemplate;
            idColumnStyle.Setters.Add (idCellTemplateSetter);
            Resources.Add ("IdColumn", idColumnStyle);

            var progressColumnStyle = new Style (typeof (DataGridColumn)) { BasedOn = baseColumnStyle };
            progressColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Progress" });
            progressColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Progress" });
            progressColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength (85) });
            // Uses the same deferred-template wiring as the Id column, with a separate loader
            // instance and its own parent chain.
            var progressCellTemplate = new DataTemplate ();
            var progressCellTemplateSetter = new Setter { Property = DataGridColumn.CellTemplateProperty };
            var progressCellTemplateLoader = new ProgressCellTemplateLoader ();
            progressCellTemplateLoader.parentValues = new object[] { progressCellTemplate, progressCellTemplateSetter, progressColumnStyle, this };
            progressCellTemplateLoader.root = this;
            ((IDataTemplate)progressCellTemplate).LoadTemplate = progressCellTemplateLoader.LoadDataTemplate;
            progressCellTemplateSetter.Value = progressCellTemplate;
            progressColumnStyle.Setters.Add (progressCellTemplateSetter);
            Resources.Add ("ProgressColumn", progressColumnStyle);

            var timeColumnStyle = new Style (typeof (DataGridColumn)) { BasedOn = baseColumnStyle };
            timeColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Closed" });
            timeColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Time" });
            timeColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength (80) });
            timeColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Time" });
            timeColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = (TextAlignment?)TextAlignment.Center });
            Resources.Add ("TimeColumn", timeColumnStyle);

            var weightColumnStyle = new Style (typeof (DataGridColumn)) { BasedOn = baseColumnStyle };
            weightColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Score" });
            weightColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Weight" });
            weightColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength (70) });
            weightColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Weight" });
            // This composite format is applied to each cell value, so a weight of 7 shows as "7
            // lb".
            weightColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.StringFormatProperty, Value = "{0} lb" });
            weightColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = (TextAlignment?)TextAlignment.Start });
            Resources.Add ("WeightColumn", weightColumnStyle);

            var priceColumnStyle = new Style (typeof (DataGridColumn)) { BasedOn = baseColumnStyle };
            priceColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Score" });
            priceColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Price" });
            priceColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength (90) });
            priceColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Price" });
            // The dollar sign is literal text and 0.00 forces two decimals, so 12.5 shows as
            // "$12.50" and 3 as "$3.00".
            priceColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.StringFormatProperty, Value = "${0:0.00}" });
            priceColumnStyle.Setters.Add (new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = (TextAlignment?)TextAlignment.Start });
            Resources.Add ("PriceColumn", priceColumnStyle);

            var navigationBar = new GrialNavigationBar ();
            navigationBar.SetValue (GrialNavigationBar.UseNavigationPageBarBackgroundColorProperty, true);
            navigationBar.SetValue (GrialNavigationBar.UseNavigationPageBarBackgroundGradientProperty, true);

            var background = new BoxView ();
            // The 80-unit top margin leaves the top strip uncovered by this box. The navigation
            // bar, added earlier to the same grid cell and drawn beneath, stays visible there.
            background.SetValue (View.MarginProperty, new Thickness (0d, 80d, 0d, 0d));
            background.SetDynamicResource (VisualElement.BackgroundColorProperty, "BasePageColor");

            var tabControl = new TabControl ();
            // Resolved through the merged dictionary added above or through the application's
            // resources; FindStaticResource throws if neither has it.
            tabControl.Style = (Style)FindStaticResource ("SegmentedTabStyle");
            // Each tab binds its grid to a different property of the page's binding context: All,
            // InTransit and Closed.
            tabControl.Tabs.Add (CreateTab ("StringAll", "All"));
            tabControl.Tabs.Add (CreateTab ("StringInTransit", "InTransit"));
            tabControl.Tabs.Add (CreateTab ("StringClosed", "Closed"));

            // With no rows or columns defined, all three children share one cell and are layered
            // in insertion order. The tab control therefore draws over the background, which draws
            // over the navigation bar.
            var rootGrid = new Grid ();
            rootGrid.Children.Add (navigationBar);
            rootGrid.Children.Add (background);
            rootGrid.Children.Add (tabControl);
            SetValue (ContentPage.ContentProperty, rootGrid);
        }

        /// <summary>
        /// Called once per tab, so each tab gets its own grid and column objects while sharing only
        /// the styles.
        /// </summary>
        private TabItem CreateTab (string titleKey, string itemsSourcePath)
        {
            var tab = new TabItem ();
            tab.SetBinding (TabItem.TextProperty, Translate (titleKey));

            var dataGrid = new DataGrid ();
            dataGrid.SetValue (Xamarin.Forms.Layout.PaddingProperty, new Thickness (0d, 0d, 0d, 20d));
            dataGrid.SetValue (AppName.Core.Effects.ApplyIOSSafeAreaAsPaddingProperty, IOSSafeArea.Bottom);
            dataGrid.SetValue (DataGrid.RowHeightProperty, 60d);
            dataGrid.SetValue (DataGrid.SelectionModeProperty, DataGridSelectionMode.TappedLargerText);
            dataGrid.SetValue (View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
            dataGrid.SetValue (View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            // The path is relative to the binding context the tab inherits from the page, so
            // "InTransit" reads that property of the page's BindingContext.
            dataGrid.SetBinding (DataGrid.ItemsSourceProperty, new Binding (itemsSourcePath));

            // The array order fixes the column order from left to right. Each key must already be
            // in Resources when this runs.
            foreach (var columnStyleKey in new[] { "IdColumn", "ProgressColumn", "TimeColumn", "WeightColumn", "PriceColumn" }) {
                var column = new DataGridColumn ();
                column.Style = (Style)FindStaticResource (columnStyleKey);
                dataGrid.ColumnDefinitions.Add (column);
            }

            var contentGrid = new Grid ();
            contentGrid.Children.Add (dataGrid);
            tab.SetValue (TabItem.ContentProperty, contentGrid);
            return tab;
        }

        /// <summary>
        /// Returns the binding that TranslateExtension supplies for a key, so code can use it with
        /// SetBinding the way markup would.
        /// </summary>
        private static BindingBase Translate (string key)
        {
            var extension = new TranslateExtension ();
            extension.Key = key;
            return ((IMarkupExtension<Binding>)extension).ProvideValue (null);
        }

        /// <summary>
        /// Resolves a key at two levels, in order. It checks the page's own Resources, including
        /// merged dictionaries, then the application's resources. If there is no current
        /// application, or neither level has the key, it throws KeyNotFoundException naming the key
        /// instead of returning null.
        /// </summary>
        private object FindStaticResource (string key)
        {
            if (Resources.TryGetValue (key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue (key, out value))
                return value;
            throw new KeyNotFoundException ($"StaticResource not found for key {key}");
        }
    }
}
