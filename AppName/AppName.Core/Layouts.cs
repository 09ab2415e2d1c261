/*
 * Holds layout controls built on Xamarin.Forms layouts, plus property holders whose drawing
 * belongs to renderers. GridView and WrapPanel turn ItemsSource into views through Util.Create and
 * rebuild when the source is replaced, when its notified content changes or when a layout property
 * changes, through a CollectionWatcher made in the constructor. GridView places items in Grid
 * cells; WrapPanel keeps the views it made apart from children added directly, and flows all
 * visible children into lines with one routine used both to measure and to arrange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace AppName.Core
{
	// A Grid drawn as a card; corners and shadow are left to a renderer.
	public class CardView : Grid
	{
		public double CornerRadius { get; set; }
		public double ShadowOpacity { get; set; }
	}

	// A Grid with one view per item, left to right and top to bottom in ColumnCount equal columns.
	public class GridView : Grid
	{
		/// <summary>
		/// ColumnCount defaults to 2; zero or negative values are treated as one column in Rebuild.
		/// </summary>
		public static readonly BindableProperty ColumnCountProperty = BindableProperties.Create<GridView, int>(nameof(ColumnCount), 2, g => g.Rebuild());
		/// <summary>
		/// RowCount 0, the default, lets rows grow with the item count; a positive value fixes the
		/// row count and drops the items that do not fit.
		/// </summary>
		public static readonly BindableProperty RowCountProperty = BindableProperties.Create<GridView, int>(nameof(RowCount), 0, g => g.Rebuild());
		public static readonly BindableProperty ItemHeightAutoProperty = BindableProperties.Create<GridView, bool>(nameof(ItemHeightAuto), false, g => g.Rebuild());
		/// <summary>
		/// Only rewires the watcher; Watch itself calls Rebuild, so no separate rebuild is needed.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty = BindableProperties.Create<GridView, IEnumerable>(nameof(ItemsSource), null, g => g.watcher.Watch(g.ItemsSource));
		public static readonly BindableProperty ItemTemplateProperty = BindableProperties.Create<GridView, DataTemplate>(nameof(ItemTemplate), null, g => g.Rebuild());

		readonly CollectionWatcher watcher;

		public GridView() => watcher = new CollectionWatcher(Rebuild);

		public int ColumnCount { get => (int)GetValue(ColumnCountProperty); set => SetValue(ColumnCountProperty, value); }
		public int RowCount { get => (int)GetValue(RowCountProperty); set => SetValue(RowCountProperty, value); }
		public bool ItemHeightAuto { get => (bool)GetValue(ItemHeightAutoProperty); set => SetValue(ItemHeightAutoProperty, value); }
		public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

		// A fixed RowCount shows at most RowCount full rows of equal height; otherwise rows follow
		// their content.
		void Rebuild()
		{
			// Everything is recreated on every call, and children added to the grid directly are
			// removed too.
			Children.Clear();
			ColumnDefinitions.Clear();
			RowDefinitions.Clear();
			var columns = Math.Max(1, ColumnCount);
			var items = Util.List(ItemsSource);
			// Example: RowCount 2 with 3 columns keeps the first 6 of 8 items and removes the
			// other 2.
			if (RowCount > 0 && items.Count > RowCount * columns)
				items.RemoveRange(RowCount * columns, items.Count - RowCount * columns);
			// Rounds up: 7 items in 3 columns give (7 + 2) / 3 = 3 rows.
			var rows = RowCount > 0 ? RowCount : (items.Count + columns - 1) / columns;
			for (var c = 0; c < columns; c++)
				ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			for (var r = 0; r < rows; r++)
				RowDefinitions.Add(new RowDefinition { Height = RowCount > 0 && !ItemHeightAuto ? GridLength.Star : GridLength.Auto });
			for (var i = 0; i < items.Count; i++)
				Children.Add(Util.Create(ItemTemplate, items[i], this), i % columns, i / columns);
		}
	}

	// Places its children left to right, wrapping to a new line when the width runs out. Views
	// made from ItemsSource follow the children added directly, with a separator between items.
	public class WrapPanel : Layout<View>
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperties.Create<WrapPanel, IEnumerable>(nameof(ItemsSource), null, p => p.watcher.Watch(p.ItemsSource));
		public static readonly BindableProperty ItemTemplateProperty = BindableProperties.Create<WrapPanel, DataTemplate>(nameof(ItemTemplate), null, p => p.Rebuild());
		public static readonly BindableProperty ItemSeparatorTemplateProperty = BindableProperties.Create<WrapPanel, DataTemplate>(nameof(ItemSeparatorTemplate), null, p => p.Rebuild());

		readonly CollectionWatcher watcher;
		/// <summary>
		/// Views made from ItemsSource, kept so Rebuild removes only these and leaves children
		/// added directly in place, ahead of them.
		/// </summary>
		readonly List<View> generated = new List<View>();

		public WrapPanel() => watcher = new CollectionWatcher(Rebuild);

		public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
		public DataTemplate ItemSeparatorTemplate { get => (DataTemplate)GetValue(ItemSeparatorTemplateProperty); set => SetValue(ItemSeparatorTemplateProperty, value); }

		void Rebuild()
		{
			foreach (var view in generated)
				Children.Remove(view);
			generated.Clear();
			foreach (var item in Util.List(ItemsSource)) {
				// A separator goes before every item but the first and is bound to the item after
				// it, so n items give n - 1 separators.
				if (generated.Count > 0 && ItemSeparatorTemplate != null)
					generated.Add(Util.Create(ItemSeparatorTemplate, item, this));
				generated.Add(Util.Create(ItemTemplate, item, this));
			}
			foreach (var view in generated)
				Children.Add(view);
		}

		protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
		{
			// Measures within the width less horizontal padding, then adds both paddings back onto
			// the content size.
			var size = Flow(0, 0, widthConstraint - Padding.HorizontalThickness, false);
			return new SizeRequest(new Size(size.Width + Padding.HorizontalThickness, size.Height + Padding.VerticalThickness));
		}

		protected override void LayoutChildren(double x, double y, double width, double height) => Flow(x, y, width, true);

		Size Flow(double x, double y, double width, bool place)
		{
			// left is the x offset in the current line, top the y of that line, lineHeight its
			// tallest child, widest the longest line so far.
			double left = 0, top = 0, lineHeight = 0, widest = 0;
			foreach (var child in Children) {
				if (!child.IsVisible)
					continue;
				var size = child.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request;
				// Wraps only when the line already holds a child, so a child wider than the whole
				// width sits alone on a line instead of leaving an empty one. Example: width 100,
				// children 60 and 50 wide: 60 + 50 = 110 > 100, so the second starts a new line.
				if (left > 0 && left + size.Width > width) {
					left = 0;
					top += lineHeight;
					lineHeight = 0;
				}
				if (place)
					LayoutChildIntoBoundingRegion(child, new Rectangle(x + left, y + top, size.Width, size.Height));
				left += size.Width;
				lineHeight = Math.Max(lineHeight, size.Height);
				widest = Math.Max(widest, left);
			}
			// With no visible children the size is 0 by 0.
			return new Size(widest, top + lineHeight);
		}
	}

	public enum GrialAnimationDelay
	{
		Default
	}

	public class GrialOpacityAnimation
	{
	}

	// Bar behind the native navigation bar: shows its Content; the painting is a renderer's.
	public class GrialNavigationBar : ContentView
	{
		public static readonly BindableProperty UseNavigationPageBarBackgroundColorProperty = BindableProperties.Create<GrialNavigationBar, bool>(nameof(UseNavigationPageBarBackgroundColor));
		public static readonly BindableProperty UseNavigationPageBarBackgroundGradientProperty = BindableProperties.Create<GrialNavigationBar, bool>(nameof(UseNavigationPageBarBackgroundGradient));

		public bool UseNavigationPageBarBackgroundColor { get => (bool)GetValue(UseNavigationPageBarBackgroundColorProperty); set => SetValue(UseNavigationPageBarBackgroundColorProperty, value); }
		public bool UseNavigationPageBarBackgroundGradient { get => (bool)GetValue(UseNavigationPageBarBackgroundGradientProperty); set => SetValue(UseNavigationPageBarBackgroundGradientProperty, value); }
		/// <summary>
		/// Plain properties, not bindable: setting them raises no change notification.
		/// </summary>
		public double HeightRequestBeyondNativeBar { get; set; }
		public bool StatusBarAnimatedColorEnabled { get; set; }
		public bool StatusBarLightContent { get; set; }
		public bool TitleIsSticky { get; set; }
		public double HeaderHeight { get; set; }
		public double TitleHeight { get; set; }
		public double NavBarElevation { get; set; }
		public double NavBarOpacity { get; set; } = 1;
		public Color NavBarBorderColor { get; set; } = Color.Default;
		public object ScrollViewReference { get; set; }
		public GrialAnimationDelay NavBarGrialAnimationDelay { get; set; }
		public object NavBarGrialAnimation { get; set; }
	}

	// Shows its content; keeping headers stuck while scrolling is a renderer's.
	public class GrialStickyLayout : ContentView
	{
	}

	// Empty space of a fraction of the page height, sized by a renderer.
	public class GrialSpacer : View
	{
		public string SpacerLocation { get; set; }
		public double SpacerHeight { get; set; }
	}
}
