/*
 * A table control that rebuilds a single Grid from scratch whenever its columns, items, row
 * height, selection settings, sort or selected row change. Row 0 holds a header background
 * spanning all columns, with each DataGridColumn placed on it as that column's header cell. Each
 * item then gets a row with a tappable background and one cell per column from CreateCell. A
 * header tap calls back into the grid through Owner, which Rebuild sets, and Sort updates the sort
 * column and direction before rebuilding. Changes inside the items collection reach Rebuild
 * through a CollectionWatcher, to which ItemsSource hands each new value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace AppName.Core
{
	/// <summary>
	/// TappedLargerText colours the tapped row with SelectedBackgroundColor and raises its text
	/// FontSize by 2; None shows no selection.
	/// </summary>
	public enum DataGridSelectionMode
	{
		None,
		TappedLargerText
	}

	public enum DataGridSeparatorVisibility
	{
		Visible,
		None
	}

	public enum DataGridVerticalAlignment
	{
		Start,
		Center,
		End
	}

	// A header row with one header per column and a row per item. A tap on the header of a
	// sortable column sorts by it, a second tap reverses the order; a tapped row is highlighted.
	public class DataGrid : ContentView
	{
		/// <summary>
		/// Setting ItemsSource does not rebuild directly: the new collection goes to the watcher,
		/// which was built with Rebuild as its action.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty = BindableProperties.Create<DataGrid, IEnumerable>(nameof(ItemsSource), null, g => g.watcher.Watch(g.ItemsSource));
		public static readonly BindableProperty RowHeightProperty = BindableProperties.Create<DataGrid, double>(nameof(RowHeight), 40d, g => g.Rebuild());
		public static readonly BindableProperty SelectionModeProperty = BindableProperties.Create<DataGrid, DataGridSelectionMode>(nameof(SelectionMode), DataGridSelectionMode.None, g => g.Rebuild());
		public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperties.Create<DataGrid, Color>(nameof(SelectedBackgroundColor), Color.Default, g => g.Rebuild());
		/// <summary>
		/// No callback needed: Rebuild binds the header background's colour to this property, so
		/// colour changes show without a rebuild.
		/// </summary>
		public static readonly BindableProperty HeaderRowBackgroundColorProperty = BindableProperties.Create<DataGrid, Color>(nameof(HeaderRowBackgroundColor), Color.Default);
		public static readonly BindableProperty GridSeparatorVisibilityProperty = BindableProperties.Create<DataGrid, DataGridSeparatorVisibility>(nameof(GridSeparatorVisibility));
		public static readonly BindableProperty HeaderSeparatorVisibilityProperty = BindableProperties.Create<DataGrid, DataGridSeparatorVisibility>(nameof(HeaderSeparatorVisibility));

		/// <summary>
		/// Built in the constructor with Rebuild as its callback, and given each new ItemsSource.
		/// </summary>
		readonly CollectionWatcher watcher;
		readonly Grid grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
		/// <summary>
		/// The sort column, its direction and the selected item survive rebuilds and are read on
		/// each one; selectedItem is compared with the items by reference.
		/// </summary>
		DataGridColumn sortColumn;
		bool descending;
		object selectedItem;

		public DataGrid()
		{
			// Any add, remove or replace in ColumnDefinitions rebuilds the grid, so columns may be
			// added after construction.
			var columns = new ObservableCollection<DataGridColumn>();
			columns.CollectionChanged += (s, e) => Rebuild();
			ColumnDefinitions = columns;
			watcher = new CollectionWatcher(Rebuild);
			Content = grid;
		}

		public IList<DataGridColumn> ColumnDefinitions { get; }

		public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public double RowHeight { get => (double)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
		public DataGridSelectionMode SelectionMode { get => (DataGridSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
		public Color SelectedBackgroundColor { get => (Color)GetValue(SelectedBackgroundColorProperty); set => SetValue(SelectedBackgroundColorProperty, value); }
		public Color HeaderRowBackgroundColor { get => (Color)GetValue(HeaderRowBackgroundColorProperty); set => SetValue(HeaderRowBackgroundColorProperty, value); }
		public DataGridSeparatorVisibility GridSeparatorVisibility { get => (DataGridSeparatorVisibility)GetValue(GridSeparatorVisibilityProperty); set => SetValue(GridSeparatorVisibilityProperty, value); }
		public DataGridSeparatorVisibility HeaderSeparatorVisibility { get => (DataGridSeparatorVisibility)GetValue(HeaderSeparatorVisibilityProperty); set => SetValue(HeaderSeparatorVisibilityProperty, value); }

		internal void Sort(DataGridColumn column)
		{
			// A tap on a column that is not sortable changes nothing and does not rebuild.
			if (!column.IsSortable)
				return;
			// Example: a first tap on column A sorts ascending, a second tap on A descending, and
			// a third ascending again; tapping B after any of these starts B ascending.
			descending = column == sortColumn && !descending;
			sortColumn = column;
			Rebuild();
		}

		void Rebuild()
		{
			// Everything is removed and re-added, so cell views from the previous pass are
			// discarded; only the column objects themselves are reused as header cells.
			grid.Children.Clear();
			grid.ColumnDefinitions.Clear();
			grid.RowDefinitions.Clear();
			var columnCount = ColumnDefinitions.Count;
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			var header = new BoxView();
			header.SetBinding(BackgroundColorProperty, new Binding(nameof(HeaderRowBackgroundColor), source: this));
			// Spans columns 0 to columnCount, and Max(1, ...) keeps the span valid when there are
			// no columns; it is added before the headers so it lies behind them.
			grid.Children.Add(header, 0, System.Math.Max(1, columnCount), 0, 1);
			for (var c = 0; c < columnCount; c++) {
				var column = ColumnDefinitions[c];
				// Owner is set here, so a column's header tap does nothing until the column has
				// been through one Rebuild.
				column.Owner = this;
				// Only the sort column shows an icon, chosen by direction; every other column's
				// icon text is cleared to null.
				column.ShowSortIcon(column != sortColumn ? null : descending ? column.DescendingSortIconText : column.AscendingSortIconText);
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = column.ColumnWidth });
				grid.Children.Add(column, c, 0);
			}

			// Sorting compares each item's BindingPath value with Comparer<object>.Default, which
			// goes through IComparable; OrderBy and OrderByDescending keep the source order for
			// equal keys.
			IEnumerable<object> items = Util.List(ItemsSource);
			if (sortColumn != null)
				items = descending ? items.OrderByDescending(i => Util.Read(i, sortColumn.BindingPath), Comparer<object>.Default)
					: items.OrderBy(i => Util.Read(i, sortColumn.BindingPath), Comparer<object>.Default);
			// Rows start at 1 because row 0 is the header.
			var row = 1;
			foreach (var item in items) {
				// The tapped item is recorded even with SelectionMode None, so switching the mode
				// on later highlights the last tapped row.
				var selected = SelectionMode != DataGridSelectionMode.None && item == selectedItem;
				grid.RowDefinitions.Add(new RowDefinition { Height = RowHeight });
				var background = new BoxView { BackgroundColor = selected ? SelectedBackgroundColor : Color.Transparent };
				var tap = new TapGestureRecognizer();
				// The closure captures this row's item; each tap stores it and rebuilds, so the
				// highlight moves while the sort order is kept.
				tap.Tapped += (s, e) => {
					selectedItem = item;
					Rebuild();
				};
				background.GestureRecognizers.Add(tap);
				// The background is added before the cells so it sits behind them; the cells are
				// input-transparent, which lets a tap on them reach this background.
				grid.Children.Add(background, 0, System.Math.Max(1, columnCount), row, row + 1);
				for (var c = 0; c < columnCount; c++)
					grid.Children.Add(ColumnDefinitions[c].CreateCell(item, selected), c, row);
				row++;
			}
		}
	}

	// A column of a DataGrid; the column itself is the header cell of the grid.
	public class DataGridColumn : ContentView
	{
		public static readonly BindableProperty BindingPathProperty = BindableProperties.Create<DataGridColumn, string>(nameof(BindingPath));
		public static readonly BindableProperty HeaderTextProperty = BindableProperties.Create<DataGridColumn, string>(nameof(HeaderText));
		public static readonly BindableProperty StringFormatProperty = BindableProperties.Create<DataGridColumn, string>(nameof(StringFormat));
		public static readonly BindableProperty CellTemplateProperty = BindableProperties.Create<DataGridColumn, DataTemplate>(nameof(CellTemplate));
		public static readonly BindableProperty ColumnWidthProperty = BindableProperties.Create<DataGridColumn, GridLength>(nameof(ColumnWidth), GridLength.Star);
		public static readonly BindableProperty IsSortableProperty = BindableProperties.Create<DataGridColumn, bool>(nameof(IsSortable));
		public static readonly BindableProperty SortIconsFontFamilyProperty = BindableProperties.Create<DataGridColumn, string>(nameof(SortIconsFontFamily));
		public static readonly BindableProperty AscendingSortIconTextProperty = BindableProperties.Create<DataGridColumn, string>(nameof(AscendingSortIconText), "\u25B2");
		public static readonly BindableProperty DescendingSortIconTextProperty = BindableProperties.Create<DataGridColumn, string>(nameof(DescendingSortIconText), "\u25BC");
		public static readonly BindableProperty HeaderTextColorProperty = BindableProperties.Create<DataGridColumn, Color>(nameof(HeaderTextColor), Color.Default);
		public static readonly BindableProperty HeaderTextAlignmentProperty = BindableProperties.Create<DataGridColumn, TextAlignment>(nameof(HeaderTextAlignment));
		public static readonly BindableProperty HeaderFontSizeProperty = BindableProperties.Create<DataGridColumn, double>(nameof(HeaderFontSize), 14d);
		public static readonly BindableProperty HeaderFontFamilyProperty = BindableProperties.Create<DataGridColumn, string>(nameof(HeaderFontFamily));
		public static readonly BindableProperty HeaderPaddingProperty = BindableProperties.Create<DataGridColumn, Thickness>(nameof(HeaderPadding));
		public static readonly BindableProperty CellTextColorProperty = BindableProperties.Create<DataGridColumn, Color>(nameof(CellTextColor), Color.Default);
		public static readonly BindableProperty CellPaddingProperty = BindableProperties.Create<DataGridColumn, Thickness>(nameof(CellPadding));
		public static readonly BindableProperty CellFontSizeProperty = BindableProperties.Create<DataGridColumn, double>(nameof(CellFontSize), 14d);
		public static readonly BindableProperty CellTextAlignmentProperty = BindableProperties.Create<DataGridColumn, TextAlignment?>(nameof(CellTextAlignment));
		public static readonly BindableProperty CellVerticalAlignmentProperty = BindableProperties.Create<DataGridColumn, DataGridVerticalAlignment>(nameof(CellVerticalAlignment), DataGridVerticalAlignment.Center);

		/// <summary>
		/// Kept in a field so ShowSortIcon can change its text after construction.
		/// </summary>
		readonly Label sortIcon = new Label { VerticalTextAlignment = TextAlignment.Center };

		public DataGridColumn()
		{
			var title = new Label { VerticalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
			Bind(title, Label.TextProperty, HeaderTextProperty);
			Bind(title, Label.TextColorProperty, HeaderTextColorProperty);
			Bind(title, Label.FontSizeProperty, HeaderFontSizeProperty);
			Bind(title, Label.FontFamilyProperty, HeaderFontFamilyProperty);
			Bind(title, Label.HorizontalTextAlignmentProperty, HeaderTextAlignmentProperty);
			Bind(sortIcon, Label.TextColorProperty, HeaderTextColorProperty);
			Bind(sortIcon, Label.FontFamilyProperty, SortIconsFontFamilyProperty);
			Bind(this, PaddingProperty, HeaderPaddingProperty);
			Content = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 4, Children = { title, sortIcon } };
			var tap = new TapGestureRecognizer();
			tap.Tapped += (s, e) => Owner?.Sort(this);
			GestureRecognizers.Add(tap);
		}

		/// <summary>
		/// Null until a DataGrid's Rebuild sets it.
		/// </summary>
		internal DataGrid Owner { get; set; }

		public string BindingPath { get => (string)GetValue(BindingPathProperty); set => SetValue(BindingPathProperty, value); }
		public string HeaderText { get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
		public string StringFormat { get => (string)GetValue(StringFormatProperty); set => SetValue(StringFormatProperty, value); }
		public DataTemplate CellTemplate { get => (DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }
		public GridLength ColumnWidth { get => (GridLength)GetValue(ColumnWidthProperty); set => SetValue(ColumnWidthProperty, value); }
		public bool IsSortable { get => (bool)GetValue(IsSortableProperty); set => SetValue(IsSortableProperty, value); }
		public string SortIconsFontFamily { get => (string)GetValue(SortIconsFontFamilyProperty); set => SetValue(SortIconsFontFamilyProperty, value); }
		public string AscendingSortIconText { get => (string)GetValue(AscendingSortIconTextProperty); set => SetValue(AscendingSortIconTextProperty, value); }
		public string DescendingSortIconText { get => (string)GetValue(DescendingSortIconTextProperty); set => SetValue(DescendingSortIconTextProperty, value); }
		public Color HeaderTextColor { get => (Color)GetValue(HeaderTextColorProperty); set => SetValue(HeaderTextColorProperty, value); }
		public TextAlignment HeaderTextAlignment { get => (TextAlignment)GetValue(HeaderTextAlignmentProperty); set => SetValue(HeaderTextAlignmentProperty, value); }
		public double HeaderFontSize { get => (double)GetValue(HeaderFontSizeProperty); set => SetValue(HeaderFontSizeProperty, value); }
		public string HeaderFontFamily { get => (string)GetValue(HeaderFontFamilyProperty); set => SetValue(HeaderFontFamilyProperty, value); }
		public Thickness HeaderPadding { get => (Thickness)GetValue(HeaderPaddingProperty); set => SetValue(HeaderPaddingProperty, value); }
		public Color CellTextColor { get => (Color)GetValue(CellTextColorProperty); set => SetValue(CellTextColorProperty, value); }
		public Thickness CellPadding { get => (Thickness)GetValue(CellPaddingProperty); set => SetValue(CellPaddingProperty, value); }
		public double CellFontSize { get => (double)GetValue(CellFontSizeProperty); set => SetValue(CellFontSizeProperty, value); }
		public TextAlignment? CellTextAlignment { get => (TextAlignment?)GetValue(CellTextAlignmentProperty); set => SetValue(CellTextAlignmentProperty, value); }
		public DataGridVerticalAlignment CellVerticalAlignment { get => (DataGridVerticalAlignment)GetValue(CellVerticalAlignmentProperty); set => SetValue(CellVerticalAlignmentProperty, value); }

		/// <summary>
		/// Null hides the icon text; Rebuild calls this for every column on each pass.
		/// </summary>
		internal void ShowSortIcon(string text) => sortIcon.Text = text;

		// CellTemplate's view, or a label with the item's BindingPath value in StringFormat; the
		// text of a selected row is larger.
		internal View CreateCell(object item, bool selected)
		{
			// A CellTemplate takes precedence over BindingPath, StringFormat and every cell font,
			// colour and padding setting, all of which apply only to the default label.
			if (CellTemplate != null) {
				var view = Util.Create(CellTemplate, item, this);
				// Made input-transparent so a tap falls through to the row background that records
				// the selection.
				view.InputTransparent = true;
				return view;
			}
			// The cast of CellVerticalAlignment relies on DataGridVerticalAlignment listing Start,
			// Center and End in the same order as TextAlignment; reordering either enum changes
			// the mapping.
			var label = new Label {
				BindingContext = item,
				InputTransparent = true,
				FontSize = CellFontSize + (selected ? 2 : 0),
				Padding = CellPadding,
				HorizontalTextAlignment = CellTextAlignment ?? TextAlignment.Start,
				VerticalTextAlignment = (TextAlignment)CellVerticalAlignment
			};
			// An empty or null BindingPath binds to ".", the item itself, so the cell shows the
			// whole item, formatted by StringFormat when one is set.
			label.SetBinding(Label.TextProperty, new Binding(string.IsNullOrEmpty(BindingPath) ? "." : BindingPath, stringFormat: StringFormat));
			// Bound to the column's CellTextColor so colour changes reach existing cells without a
			// rebuild; font size and alignment are copied once and need a rebuild to change.
			Bind(label, Label.TextColorProperty, CellTextColorProperty);
			return label;
		}

		/// <summary>
		/// Binds a property of target to the same-named source property on this column, so header
		/// and cell labels follow the column's settings as they change.
		/// </summary>
		void Bind(BindableObject target, BindableProperty property, BindableProperty source) => target.SetBinding(property, new Binding(source.PropertyName, source: this));
	}
}
