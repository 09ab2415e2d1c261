/*
 * Builds a scrolling single-line list: a ScrollView holding a StackLayout, with each item's view
 * wrapped in a ContentView that carries a tap gesture. A source replacement, a notified content
 * change or a change to nearly any property reruns Rebuild, which clears and recreates every item
 * view. Selection lives in the two-way bindable SelectedItem; a tap sets it, and its change
 * callback rebuilds so the selected template is applied.
 */
using System.Collections;
using Xamarin.Forms;

namespace AppName.Core
{
	public enum RepeaterOrientation
	{
		Horizontal,
		Vertical
	}

	public enum RepeaterSelectionMode
	{
		None,
		Single
	}

	public enum RepeaterInitialSelection
	{
		None,
		First
	}

	// A scrolling line of one view per item. With single selection a tap selects the item, which
	// is then shown with SelectedItemTemplate when there is one.
	public class Repeater : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperties.Create<Repeater, IEnumerable>(nameof(ItemsSource), null, r => r.watcher.Watch(r.ItemsSource));
		public static readonly BindableProperty ItemTemplateProperty = BindableProperties.Create<Repeater, DataTemplate>(nameof(ItemTemplate), null, r => r.Rebuild());
		public static readonly BindableProperty SelectedItemTemplateProperty = BindableProperties.Create<Repeater, DataTemplate>(nameof(SelectedItemTemplate), null, r => r.Rebuild());
		public static readonly BindableProperty OrientationProperty = BindableProperties.Create<Repeater, RepeaterOrientation>(nameof(Orientation), RepeaterOrientation.Horizontal, r => r.Rebuild());
		/// <summary>
		/// A zero or negative ItemSize, like the default -1, leaves item size to the content; a
		/// positive one fixes the width in a horizontal line and the height in a vertical one.
		/// </summary>
		public static readonly BindableProperty ItemSizeProperty = BindableProperties.Create<Repeater, double>(nameof(ItemSize), -1d, r => r.Rebuild());
		/// <summary>
		/// Spacing and padding go straight to the stack without a rebuild.
		/// </summary>
		public static readonly BindableProperty SpacingProperty = BindableProperties.Create<Repeater, double>(nameof(Spacing), 0d, r => r.stack.Spacing = r.Spacing);
		public static readonly BindableProperty ScrollPaddingProperty = BindableProperties.Create<Repeater, Thickness>(nameof(ScrollPadding), default, r => r.stack.Padding = r.ScrollPadding);
		public static readonly BindableProperty ScrollBarVisibilityProperty = BindableProperties.Create<Repeater, ScrollBarVisibility>(nameof(ScrollBarVisibility), ScrollBarVisibility.Default,
			r => r.scroll.HorizontalScrollBarVisibility = r.scroll.VerticalScrollBarVisibility = r.ScrollBarVisibility);
		public static readonly BindableProperty SelectionModeProperty = BindableProperties.Create<Repeater, RepeaterSelectionMode>(nameof(SelectionMode), RepeaterSelectionMode.None, r => r.Rebuild());
		public static readonly BindableProperty InitialSelectionProperty = BindableProperties.Create<Repeater, RepeaterInitialSelection>(nameof(InitialSelection), RepeaterInitialSelection.None, r => r.Rebuild());
		/// <summary>
		/// TwoWay so a tap's selection reaches the bound source; every change, including one coming
		/// from the binding, rebuilds the items.
		/// </summary>
		public static readonly BindableProperty SelectedItemProperty = BindableProperties.Create<Repeater, object>(nameof(SelectedItem), null, r => r.Rebuild(), BindingMode.TwoWay);

		readonly CollectionWatcher watcher;
		readonly ScrollView scroll = new ScrollView();
		readonly StackLayout stack = new StackLayout { Spacing = 0 };

		public Repeater()
		{
			watcher = new CollectionWatcher(Rebuild);
			scroll.Content = stack;
			Content = scroll;
			// Sets the scroll and stack orientation from the defaults, since property callbacks
			// run only on changes.
			Rebuild();
		}

		public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
		public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
		public RepeaterOrientation Orientation { get => (RepeaterOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
		public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
		public double Spacing { get => (double)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }
		public Thickness ScrollPadding { get => (Thickness)GetValue(ScrollPaddingProperty); set => SetValue(ScrollPaddingProperty, value); }
		public ScrollBarVisibility ScrollBarVisibility { get => (ScrollBarVisibility)GetValue(ScrollBarVisibilityProperty); set => SetValue(ScrollBarVisibilityProperty, value); }
		public RepeaterSelectionMode SelectionMode { get => (RepeaterSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
		public RepeaterInitialSelection InitialSelection { get => (RepeaterInitialSelection)GetValue(InitialSelectionProperty); set => SetValue(InitialSelectionProperty, value); }
		public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

		void Rebuild()
		{
			var items = Util.List(ItemsSource);
			// Setting SelectedItem runs its own Rebuild, so this pass stops to avoid building
			// twice. Example: items [A, B] with SelectedItem null: SelectedItem becomes A, its
			// callback rebuilds, finds A in the list and builds the views. The check runs whatever
			// SelectionMode is.
			if (InitialSelection == RepeaterInitialSelection.First && items.Count > 0 && !items.Contains(SelectedItem)) {
				SelectedItem = items[0];
				return;
			}
			var horizontal = Orientation == RepeaterOrientation.Horizontal;
			scroll.Orientation = horizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical;
			stack.Orientation = horizontal ? StackOrientation.Horizontal : StackOrientation.Vertical;
			stack.Children.Clear();
			foreach (var item in items) {
				// Matched with Equals, so an equal but distinct object also counts as selected;
				// with SelectionMode None nothing shows as selected.
				var selected = SelectionMode != RepeaterSelectionMode.None && Equals(item, SelectedItem);
				var holder = new ContentView { Content = Util.Create(selected && SelectedItemTemplate != null ? SelectedItemTemplate : ItemTemplate, item, this), BindingContext = item };
				if (ItemSize > 0) {
					if (horizontal)
						holder.WidthRequest = ItemSize;
					else
						holder.HeightRequest = ItemSize;
				}
				var tap = new TapGestureRecognizer();
				// The lambda captures item, so each holder selects its own item; SelectionMode is
				// read at tap time, not at build time.
				tap.Tapped += (s, e) => {
					if (SelectionMode != RepeaterSelectionMode.None)
						SelectedItem = item;
				};
				holder.GestureRecognizers.Add(tap);
				stack.Children.Add(holder);
			}
		}
	}
}
