/*
 * Implements a tab control whose headers are TabItem views in equal columns of a strip grid and
 * whose body shows the selected tab's Content. TabControl owns the Tabs collection, and any change
 * to it runs Rebuild, which sets each tab's Owner, style and header template, then reselects the
 * previous tab if it is still there or else the first. A TabItem calls back into its owner when
 * tapped or when its Content changes. It recomputes its read-only Current* properties when its
 * selection or a colour or icon property changes, and header templates bind to those.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace AppName.Core
{
	public enum TabStripPlacement
	{
		Top,
		Bottom
	}

	// A strip of tab headers and, beside it, the content of the selected tab; a tap on a header
	// selects its tab. The first tab is selected at start.
	[ContentProperty(nameof(Tabs))]
	public class TabControl : ContentView
	{
		/// <summary>
		/// Placement only moves the strip and body between rows; headers are not rebuilt.
		/// </summary>
		public static readonly BindableProperty TabStripPlacementProperty = BindableProperties.Create<TabControl, TabStripPlacement>(nameof(TabStripPlacement), TabStripPlacement.Top, t => t.Arrange());
		public static readonly BindableProperty TabStripBackgroundColorProperty = BindableProperties.Create<TabControl, Color>(nameof(TabStripBackgroundColor), Color.Default, t => t.strip.BackgroundColor = t.TabStripBackgroundColor);
		public static readonly BindableProperty TabContentBackgroundColorProperty = BindableProperties.Create<TabControl, Color>(nameof(TabContentBackgroundColor), Color.Default, t => t.body.BackgroundColor = t.TabContentBackgroundColor);
		public static readonly BindableProperty TabItemStyleProperty = BindableProperties.Create<TabControl, Style>(nameof(TabItemStyle), null, t => t.Rebuild());
		public static readonly BindableProperty TabItemControlTemplateProperty = BindableProperties.Create<TabControl, ControlTemplate>(nameof(TabItemControlTemplate), null, t => t.Rebuild());
		public static readonly BindableProperty TabStripStyleProperty = BindableProperties.Create<TabControl, Style>(nameof(TabStripStyle), null, t => t.strip.Style = t.TabStripStyle);
		public static readonly BindableProperty TabStripHeightProperty = BindableProperties.Create<TabControl, double>(nameof(TabStripHeight), -1d, t => t.strip.HeightRequest = t.TabStripHeight);
		public static readonly BindableProperty AnimateTransitionProperty = BindableProperties.Create<TabControl, bool>(nameof(AnimateTransition));

		/// <summary>
		/// Used when TabItemControlTemplate is null: a centered label bound through the templated
		/// parent to the tab's Text and CurrentTextColor, so its colour follows selection without a
		/// rebuild.
		/// </summary>
		static readonly ControlTemplate DefaultHeader = new ControlTemplate(() => {
			var label = new Label { HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 12) };
			label.SetBinding(Label.TextProperty, new Binding(nameof(TabItem.Text), source: RelativeBindingSource.TemplatedParent));
			label.SetBinding(Label.TextColorProperty, new Binding(nameof(TabItem.CurrentTextColor), source: RelativeBindingSource.TemplatedParent));
			return label;
		});

		readonly Grid root = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
		readonly Grid strip = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
		readonly ContentView body = new ContentView();
		TabItem selected;

		public TabControl()
		{
			// Tabs is an ObservableCollection hooked to Rebuild, so tabs added from XAML through
			// the ContentProperty are set up as each one arrives.
			var tabs = new ObservableCollection<TabItem>();
			tabs.CollectionChanged += (s, e) => Rebuild();
			Tabs = tabs;
			// Two rows; Arrange decides which holds the strip at Auto height and which the body at
			// Star.
			root.RowDefinitions.Add(new RowDefinition());
			root.RowDefinitions.Add(new RowDefinition());
			root.Children.Add(strip);
			root.Children.Add(body);
			Content = root;
			// Called directly because the placement callback fires only on a change away from the
			// default Top.
			Arrange();
		}

		public IList<TabItem> Tabs { get; }

		public TabStripPlacement TabStripPlacement { get => (TabStripPlacement)GetValue(TabStripPlacementProperty); set => SetValue(TabStripPlacementProperty, value); }
		public Color TabStripBackgroundColor { get => (Color)GetValue(TabStripBackgroundColorProperty); set => SetValue(TabStripBackgroundColorProperty, value); }
		public Color TabContentBackgroundColor { get => (Color)GetValue(TabContentBackgroundColorProperty); set => SetValue(TabContentBackgroundColorProperty, value); }
		public Style TabItemStyle { get => (Style)GetValue(TabItemStyleProperty); set => SetValue(TabItemStyleProperty, value); }
		public ControlTemplate TabItemControlTemplate { get => (ControlTemplate)GetValue(TabItemControlTemplateProperty); set => SetValue(TabItemControlTemplateProperty, value); }
		public Style TabStripStyle { get => (Style)GetValue(TabStripStyleProperty); set => SetValue(TabStripStyleProperty, value); }
		public double TabStripHeight { get => (double)GetValue(TabStripHeightProperty); set => SetValue(TabStripHeightProperty, value); }
		public bool AnimateTransition { get => (bool)GetValue(AnimateTransitionProperty); set => SetValue(AnimateTransitionProperty, value); }

		void Arrange()
		{
			var bottom = TabStripPlacement == TabStripPlacement.Bottom;
			// Example: with Bottom, row 0 is Star and holds the body, row 1 is Auto and holds the
			// strip.
			root.RowDefinitions[0].Height = bottom ? GridLength.Star : GridLength.Auto;
			root.RowDefinitions[1].Height = bottom ? GridLength.Auto : GridLength.Star;
			Grid.SetRow(strip, bottom ? 1 : 0);
			Grid.SetRow(body, bottom ? 0 : 1);
		}

		void Rebuild()
		{
			strip.Children.Clear();
			strip.ColumnDefinitions.Clear();
			for (var i = 0; i < Tabs.Count; i++) {
				var tab = Tabs[i];
				tab.Owner = this;
				// A null TabItemStyle leaves each tab's own Style as it is instead of clearing it.
				if (TabItemStyle != null)
					tab.Style = TabItemStyle;
				tab.ControlTemplate = TabItemControlTemplate ?? DefaultHeader;
				strip.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				// Tab i goes to column i of the single strip row, so n tabs give n equal-width
				// headers.
				strip.Children.Add(tab, i, 0);
			}
			// With no tabs, the selection becomes null and the body is emptied.
			Select(Tabs.Contains(selected) ? selected : Tabs.FirstOrDefault());
		}

		/// <summary>
		/// Called by a tapped TabItem and at the end of Rebuild. IsSelected is set through its
		/// internal key on every tab, true only for the chosen one, then the body shows the chosen
		/// tab's Content.
		/// </summary>
		internal void Select(TabItem tab)
		{
			selected = tab;
			foreach (var item in Tabs)
				item.SetValue(TabItem.IsSelectedPropertyKey, item == tab);
			body.Content = tab?.Content;
		}

		/// <summary>
		/// A replaced Content reaches the body only while that tab is the one shown.
		/// </summary>
		internal void OnContentChanged(TabItem tab)
		{
			if (tab == selected)
				body.Content = tab.Content;
		}
	}

	// A tab: its header is drawn by the tab control's header template from the properties below,
	// its Content is shown by the tab control while the tab is selected.
	[ContentProperty(nameof(Content))]
	public class TabItem : TemplatedView
	{
		/// <summary>
		/// Owner is null until a TabControl rebuilds with this tab, so Content set earlier is
		/// picked up by the Select that ends Rebuild.
		/// </summary>
		public static readonly BindableProperty ContentProperty = BindableProperties.Create<TabItem, View>(nameof(Content), null, t => t.Owner?.OnContentChanged(t));
		/// <summary>
		/// Properties without a callback, such as Text, FontSize and the badge ones, feed no
		/// Current* value, so they need no Refresh.
		/// </summary>
		public static readonly BindableProperty TextProperty = BindableProperties.Create<TabItem, string>(nameof(Text));
		public static readonly BindableProperty IconTextProperty = BindableProperties.Create<TabItem, string>(nameof(IconText), null, t => t.Refresh());
		public static readonly BindableProperty IconImageProperty = BindableProperties.Create<TabItem, ImageSource>(nameof(IconImage), null, t => t.Refresh());
		public static readonly BindableProperty IconImageSelectedProperty = BindableProperties.Create<TabItem, ImageSource>(nameof(IconImageSelected), null, t => t.Refresh());
		public static readonly BindableProperty BadgeTextProperty = BindableProperties.Create<TabItem, string>(nameof(BadgeText));
		public static readonly BindableProperty FontSizeProperty = BindableProperties.Create<TabItem, double>(nameof(FontSize), 14d);
		public static readonly BindableProperty TextColorProperty = BindableProperties.Create<TabItem, Color>(nameof(TextColor), Color.Default, t => t.Refresh());
		public static readonly BindableProperty TextColorSelectedProperty = BindableProperties.Create<TabItem, Color>(nameof(TextColorSelected), Color.Default, t => t.Refresh());
		public static readonly BindableProperty IconTextFontFamilyProperty = BindableProperties.Create<TabItem, string>(nameof(IconTextFontFamily));
		public static readonly BindableProperty IconTextFontSizeProperty = BindableProperties.Create<TabItem, double>(nameof(IconTextFontSize), 14d);
		public static readonly BindableProperty IconTextColorProperty = BindableProperties.Create<TabItem, Color>(nameof(IconTextColor), Color.Default, t => t.Refresh());
		public static readonly BindableProperty IconTextColorSelectedProperty = BindableProperties.Create<TabItem, Color>(nameof(IconTextColorSelected), Color.Default, t => t.Refresh());
		public static readonly BindableProperty BadgeTextColorProperty = BindableProperties.Create<TabItem, Color>(nameof(BadgeTextColor), Color.Default);
		public static readonly BindableProperty BadgeBackgroundColorProperty = BindableProperties.Create<TabItem, Color>(nameof(BadgeBackgroundColor), Color.Default);

		/// <summary>
		/// Only code holding this internal key, such as TabControl.Select, can set IsSelected; its
		/// change runs Refresh so the Current* values follow.
		/// </summary>
		internal static readonly BindablePropertyKey IsSelectedPropertyKey = BindableProperty.CreateReadOnly(nameof(IsSelected), typeof(bool), typeof(TabItem), false,
			propertyChanged: (b, o, n) => ((TabItem)b).Refresh());
		/// <summary>
		/// Read-only outputs, filled only by Refresh, for header templates to bind to.
		/// </summary>
		static readonly BindablePropertyKey CurrentTextColorPropertyKey = BindableProperties.ReadOnly<TabItem, Color>(nameof(CurrentTextColor), Color.Default);
		static readonly BindablePropertyKey CurrentIconTextColorPropertyKey = BindableProperties.ReadOnly<TabItem, Color>(nameof(CurrentIconTextColor), Color.Default);
		static readonly BindablePropertyKey CurrentIconTextPropertyKey = BindableProperties.ReadOnly<TabItem, string>(nameof(CurrentIconText));
		static readonly BindablePropertyKey CurrentIconImagePropertyKey = BindableProperties.ReadOnly<TabItem, ImageSource>(nameof(CurrentIconImage));
		public static readonly BindableProperty IsSelectedProperty = IsSelectedPropertyKey.BindableProperty;
		public static readonly BindableProperty CurrentTextColorProperty = CurrentTextColorPropertyKey.BindableProperty;
		public static readonly BindableProperty CurrentIconTextColorProperty = CurrentIconTextColorPropertyKey.BindableProperty;
		public static readonly BindableProperty CurrentIconTextProperty = CurrentIconTextPropertyKey.BindableProperty;
		public static readonly BindableProperty CurrentIconImageProperty = CurrentIconImagePropertyKey.BindableProperty;

		public TabItem()
		{
			var tap = new TapGestureRecognizer();
			// Does nothing until a TabControl has set Owner.
			tap.Tapped += (s, e) => Owner?.Select(this);
			GestureRecognizers.Add(tap);
		}

		internal TabControl Owner { get; set; }

		public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
		public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
		public string IconText { get => (string)GetValue(IconTextProperty); set => SetValue(IconTextProperty, value); }
		public ImageSource IconImage { get => (ImageSource)GetValue(IconImageProperty); set => SetValue(IconImageProperty, value); }
		public ImageSource IconImageSelected { get => (ImageSource)GetValue(IconImageSelectedProperty); set => SetValue(IconImageSelectedProperty, value); }
		public string BadgeText { get => (string)GetValue(BadgeTextProperty); set => SetValue(BadgeTextProperty, value); }
		public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
		public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
		public Color TextColorSelected { get => (Color)GetValue(TextColorSelectedProperty); set => SetValue(TextColorSelectedProperty, value); }
		public string IconTextFontFamily { get => (string)GetValue(IconTextFontFamilyProperty); set => SetValue(IconTextFontFamilyProperty, value); }
		public double IconTextFontSize { get => (double)GetValue(IconTextFontSizeProperty); set => SetValue(IconTextFontSizeProperty, value); }
		public Color IconTextColor { get => (Color)GetValue(IconTextColorProperty); set => SetValue(IconTextColorProperty, value); }
		public Color IconTextColorSelected { get => (Color)GetValue(IconTextColorSelectedProperty); set => SetValue(IconTextColorSelectedProperty, value); }
		public Color BadgeTextColor { get => (Color)GetValue(BadgeTextColorProperty); set => SetValue(BadgeTextColorProperty, value); }
		public Color BadgeBackgroundColor { get => (Color)GetValue(BadgeBackgroundColorProperty); set => SetValue(BadgeBackgroundColorProperty, value); }

		public bool IsSelected => (bool)GetValue(IsSelectedProperty);
		public Color CurrentTextColor => (Color)GetValue(CurrentTextColorProperty);
		public Color CurrentIconTextColor => (Color)GetValue(CurrentIconTextColorProperty);
		public string CurrentIconText => (string)GetValue(CurrentIconTextProperty);
		public ImageSource CurrentIconImage => (ImageSource)GetValue(CurrentIconImageProperty);

		void Refresh()
		{
			// Colours do not fall back: a selected tab with only TextColor set gets Color.Default,
			// not TextColor.
			SetValue(CurrentTextColorPropertyKey, IsSelected ? TextColorSelected : TextColor);
			SetValue(CurrentIconTextColorPropertyKey, IsSelected ? IconTextColorSelected : IconTextColor);
			// IconText does not vary with selection and is copied as it is.
			SetValue(CurrentIconTextPropertyKey, IconText);
			// The selected image falls back to IconImage when IconImageSelected is null.
			SetValue(CurrentIconImagePropertyKey, IsSelected && IconImageSelected != null ? IconImageSelected : IconImage);
		}
	}
}
