// Stands in for the phone that shows a Xamarin.Forms app: starts it, raises what renderers raise, reads and touches the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Switch = Xamarin.Forms.Switch;

namespace FormsHost {
	public static class StubPlatform {
		sealed class Hit { public Element E; public string Line, Text; public int Row; }
		sealed class Walk { public readonly List<Hit> Hits = new List<Hit>(); public readonly List<Action> Rows = new List<Action>(); }

		static readonly object s_subscriber = new object();
		static readonly ConditionalWeakTable<Element, object> s_realized = new ConditionalWeakTable<Element, object>();
		static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> s_itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
		static bool s_initialized;
		internal static readonly StubDispatcher Dispatcher = new StubDispatcher();
		internal static readonly StubTicker Ticker = new StubTicker();
		internal static readonly VirtualClock Clock = new VirtualClock();
		internal static int MainThreadId = Thread.CurrentThread.ManagedThreadId;

		public static readonly List<AlertArguments> Alerts = new List<AlertArguments>();
		// Each alert, action sheet and prompt as the phone shows it: title, message and buttons.
		public static readonly List<string> Dialogs = new List<string>();
		/// <summary>
		/// Each dialog is answered at once, with no wait for a finger. An alert takes its accept
		/// button, an action sheet its first button (or Cancel when there are none), and a prompt
		/// its initial value, where a phone waits for the user's choice.
		/// </summary>
		public static Func<AlertArguments, bool> AlertAnswer = a => true;
		public static Func<ActionSheetArguments, string> ActionSheetAnswer = a => a.Buttons?.FirstOrDefault() ?? a.Cancel;
		public static Func<PromptArguments, string> PromptAnswer = a => a.InitialValue ?? "";
		public static Func<Page> Overlay;

		public static void Init() {
			if (s_initialized) return;
			s_initialized = true;
			MainThreadId = Thread.CurrentThread.ManagedThreadId;
			Device.PlatformServices = new StubPlatformServices();
			Device.Info = new StubDeviceInfo();
			Device.SetIdiom(TargetIdiom.Phone);
			Device.SetFlags(new string[0]);
			DependencyService.Register<ISystemResourcesProvider, StubSystemResourcesProvider>();
			DependencyService.Register<IDeserializer, StubDeserializer>();
			MessagingCenter.Subscribe<Page, AlertArguments>(s_subscriber, Page.AlertSignalName, (p, a) => {
				lock (Alerts) Alerts.Add(a);
				Show("alert", a.Title, a.Message, a.Accept, a.Cancel);
				a.SetResult(AlertAnswer(a));
			});
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(s_subscriber, Page.ActionSheetSignalName, (p, a) => {
				Show("action sheet", a.Title, null, (a.Buttons ?? new string[0]).Append(a.Destruction).Append(a.Cancel).ToArray());
				a.SetResult(ActionSheetAnswer(a));
			});
			MessagingCenter.Subscribe<Page, PromptArguments>(s_subscriber, Page.PromptSignalName, (p, a) => {
				Show("prompt", a.Title, a.Message, a.Accept, a.Cancel);
				a.SetResult(PromptAnswer(a));
			});
		}

		static void Show(string kind, string title, string message, params string[] buttons) {
			var text = string.Join(": ", new[] { title, message }.Where(t => !string.IsNullOrEmpty(t))).Replace('\n', ' ');
			lock (Dialogs) Dialogs.Add($"[{kind}] {text}" + string.Concat(buttons.Where(b => !string.IsNullOrEmpty(b)).Select(b => $" [{b}]")));
		}

		public static T Start<T>(T app, bool useDispatcherContext = true) where T : Application {
			Init();
			MainThreadId = Thread.CurrentThread.ManagedThreadId;
			if (useDispatcherContext) SynchronizationContext.SetSynchronizationContext(Dispatcher);
			Realize(app);
			app.SendStart();
			Appear(app.MainPage);
			Pump();
			return app;
		}

		// Runs what waits for the main thread; animations end once nothing else waits.
		public static void Pump() {
			// Stops after 10000 steps and leaves the rest queued, where a phone's main thread
			// keeps running, so work that keeps posting more work is cut off here.
			for (int n = 0; n < 10000; n++) {
				if (Dispatcher.RunOne()) continue;
				if (!Ticker.Pending) return;
				Ticker.Finish();
			}
		}

		public static void AdvanceTime(TimeSpan span) {
			Clock.Advance(span, Pump);
			Pump();
		}

		public static bool RunUntil(Func<bool> cond, TimeSpan timeout) {
			var watch = Stopwatch.StartNew();
			var last = TimeSpan.Zero;
			while (true) {
				Pump();
				if (cond()) return true;
				if (watch.Elapsed > timeout) return false;
				Thread.Sleep(10);
				var now = watch.Elapsed;
				AdvanceTime(now - last);
				last = now;
			}
		}

		public static Page CurrentPage(Application app) {
			var overlay = Overlay?.Invoke();
			if (overlay == null) return Chain(app).LastOrDefault();
			Realize(overlay);
			return overlay;
		}

		public static IReadOnlyList<string> Screen(Page page) {
			var lines = new List<string> { page.Title ?? "" };
			int last = 0;
			bool fresh = false;
			foreach (var h in Visit(page).Hits) {
				if (h.Row > 0 && h.Row != last) { lines.Add($"[row {h.Row}]"); fresh = true; }
				last = h.Row;
				if (h.Line == null) continue;
				if (h.Row == 0) lines.Add(h.Line);
				else { lines[^1] += (fresh ? " " : " | ") + h.Line; fresh = false; }
			}
			return lines;
		}

		/// <summary>
		/// The whole text arrives in one change, so TextChanged is raised once with the full text,
		/// not once per key as a phone keyboard does.
		/// </summary>
		public static void Type(InputView view, string text) {
			((IElementController)view).SetValueFromRenderer(InputView.TextProperty, text);
			Pump();
		}

		public static bool Tap(Element e) {
			bool done = true;
			switch (e) {
				case Element x when !Touchable(x): done = false; break;
				case Button b: ((IButtonController)b).SendClicked(); break;
				case ImageButton ib: ib.SendClicked(); break;
				case MenuItem item: ((IMenuItemController)item).Activate(); break;
				case Switch s: ((IElementController)s).SetValueFromRenderer(Switch.IsToggledProperty, !s.IsToggled); break;
				case SwitchCell sc: ((IElementController)sc).SetValueFromRenderer(SwitchCell.OnProperty, !sc.On); break;
				case Page p when p.Parent is TabbedPage tabs:
					var old = tabs.CurrentPage;
					tabs.CurrentPage = p;
					if (old != p && Shown(tabs)) { Disappear(old); Appear(p); }
					break;
				default:
					var target = TapTarget(e);
					if (target == null || !target.IsEnabled) done = false;
					else foreach (var g in target.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.SendTapped(target);
					break;
			}
			Pump();
			return done;
		}

		// What is on screen by x:Name or shown text; row n (from 1) looks inside that list row only.
		public static Element Find(Page page, string nameOrText, int row = 0) {
			var hits = Visit(page).Hits.Where(h => row == 0 || h.Row == row).ToList();
			var named = NameScope.GetNameScope(page)?.FindByName(nameOrText) as Element;
			return hits.FirstOrDefault(h => h.E.StyleId == nameOrText)?.E
				?? hits.FirstOrDefault(h => h.E == named)?.E
				?? hits.FirstOrDefault(h => h.Text != null && h.Text == nameOrText)?.E;
		}

		// Chooses a picker's item by its shown text, as a user does in the picker's list.
		public static bool Pick(Picker picker, string text) {
			int i = picker.Items.IndexOf(text);
			if (i < 0 || !Touchable(picker)) return false;
			((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, i);
			Pump();
			return true;
		}

		public static bool TapRow(Page page, int n) {
			var rows = Visit(page).Rows;
			if (n < 1 || n > rows.Count) return false;
			rows[n - 1]();
			Pump();
			return true;
		}

		// The hardware back key: closes an open side menu, else lets the pages handle it, else closes the top modal.
		public static bool Back(Application app) {
			var top = TopPage(app);
			var drawer = Chain(app).OfType<FlyoutPage>().FirstOrDefault(f => f.IsPresented);
			bool done = top != null;
			if (drawer != null) drawer.IsPresented = false;
			else if (done && !top.SendBackButtonPressed()) {
				if (top != app.MainPage) top.Navigation.PopModalAsync();
				else done = false;
			}
			Pump();
			return done;
		}

		static Page TopPage(Application app) => app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;

		// The pages on screen, from the window down to the innermost one.
		static IEnumerable<Page> Chain(Application app) {
			for (var p = TopPage(app); p != null; p = p is FlyoutPage f ? (f.IsPresented ? f.Flyout : f.Detail) : (p as IPageContainer<Page>)?.CurrentPage)
				yield return p;
		}

		static bool Shown(Element e) {
			for (; e?.Parent != null; e = e.Parent) {
				if (e.Parent is Application app) return e == TopPage(app);
				if (e.Parent is IPageContainer<Page> c && c.CurrentPage != e || e.Parent is FlyoutPage f && e == f.Flyout && !f.IsPresented) return false;
			}
			return false;
		}

		static void Appear(Page p) {
			p?.SendAppearing();
			if (p is FlyoutPage f) Appear(f.Detail);
		}

		static void Disappear(Page p) {
			p?.SendDisappearing();
			if (p is FlyoutPage f) Disappear(f.Detail);
		}

		// Marks the element and all under it as drawn, and follows the navigation that renderers follow.
		static void Realize(Element e) {
			if (e is VisualElement ve) ve.IsPlatformEnabled = true;
			if (!s_realized.TryGetValue(e, out _)) {
				s_realized.Add(e, null);
				switch (e) {
					case Application app:
						app.DescendantAdded += (s, a) => Realize(a.Element);
						app.ModalPushed += (s, a) => {
							Realize(a.Modal);
							var stack = app.MainPage.Navigation.ModalStack;
							Disappear(stack.Count > 1 ? stack[stack.Count - 2] : app.MainPage);
							Appear(a.Modal);
						};
						app.ModalPopped += (s, a) => { Disappear(a.Modal); Appear(TopPage(app)); };
						app.PropertyChanging += (s, a) => { if (a.PropertyName == nameof(Application.MainPage)) Disappear(app.MainPage); };
						app.PropertyChanged += (s, a) => {
							if (a.PropertyName != nameof(Application.MainPage) || app.MainPage == null) return;
							Realize(app.MainPage);
							Appear(app.MainPage);
						};
						break;
					case FlyoutPage fp:
						fp.PropertyChanging += (s, a) => { if (a.PropertyName == nameof(FlyoutPage.Detail) && Shown(fp)) Disappear(fp.Detail); };
						fp.PropertyChanged += (s, a) => { if (a.PropertyName == nameof(FlyoutPage.Detail) && Shown(fp)) Appear(fp.Detail); };
						break;
					case NavigationPage nav:
						nav.Pushed += (s, a) => {
							if (!Shown(nav)) return;
							Disappear(nav.Pages.Reverse().Skip(1).FirstOrDefault());
							Appear(a.Page);
						};
						nav.Popped += (s, a) => { if (Shown(nav)) { Disappear(a.Page); Appear(nav.CurrentPage); } };
						nav.PoppedToRoot += (s, a) => {
							if (!Shown(nav)) return;
							foreach (var p in (a as PoppedToRootEventArgs)?.PoppedPages ?? Enumerable.Empty<Page>()) Disappear(p);
							Appear(nav.CurrentPage);
						};
						break;
				}
			}
			foreach (var child in ((IElementController)e).LogicalChildren.ToList()) Realize(child);
		}

		// A finger reaches only what is shown and enabled, with every parent shown and enabled.
		static bool Touchable(Element e) {
			for (; e != null; e = e.Parent)
				if (e is VisualElement v && (!v.IsVisible || !v.IsEnabled) || e is MenuItem m && !m.IsEnabled) return false;
			return true;
		}

		// A toolbar item or a cell's action; one with an icon and no text goes by its image's file name.
		static Hit Item(MenuItem m, string kind, int row) {
			var text = string.IsNullOrEmpty(m.Text) ? ImageName(m.IconImageSource) : m.Text;
			return new Hit { E = m, Line = $"[{kind}] {text}" + (m.IsEnabled ? "" : " (disabled)"), Text = text, Row = row };
		}

		// The file name of an image's source, as a user would name the picture.
		static string ImageName(ImageSource source) =>
			source is FileImageSource f ? f.File : source is UriImageSource u && u.Uri != null ? System.IO.Path.GetFileName(u.Uri.AbsolutePath) : null;

		// The view whose tap a touch on e reaches: e or a parent, else what lies under an input-transparent view in its grid cell.
		static View TapTarget(Element e) {
			View under = null;
			for (; e != null && !(e is Page); e = e.Parent) {
				if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) return v;
				// Only earlier siblings placed at the same Grid.Row and Grid.Column count as lying
				// under the view, with row and column spans not followed, unlike a phone's hit
				// test, which goes by the drawn bounds.
				if (under == null && e is View t && t.InputTransparent && t.Parent is Grid g)
					under = ((IElementController)g).LogicalChildren.TakeWhile(c => c != t).Reverse()
						.Where(c => Grid.GetRow(c) == Grid.GetRow(t) && Grid.GetColumn(c) == Grid.GetColumn(t)).Select(Beneath).FirstOrDefault(x => x != null);
			}
			return under;
		}

		static View Beneath(Element e) =>
			e is VisualElement ve && !ve.IsVisible ? null
			: e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? v
			: ((IElementController)e).LogicalChildren.Select(Beneath).FirstOrDefault(x => x != null);

		// Everything visible on the page in screen order, with the rows of its lists.
		static Walk Visit(Page page) {
			var w = new Walk();
			for (Element e = page; e != null; e = e.Parent)
				if (e is Page p)
					foreach (var t in p.ToolbarItems) w.Hits.Add(Item(t, "toolbar", 0));
			if (page.Parent is TabbedPage tabs)
				foreach (var t in tabs.Children) w.Hits.Add(new Hit { E = t, Line = "[tab] " + t.Title + (t == tabs.CurrentPage ? " *" : ""), Text = t.Title });
			Add(w, page, 0);
			return w;
		}

		static void Add(Walk w, Element e, int row) {
			if (e is VisualElement ve && !ve.IsVisible) return;
			var hit = new Hit { E = e, Row = row };
			w.Hits.Add(hit);
			switch (e) {
				case Label l:
					hit.Line = l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
					hit.Text = TapTarget(l) != null ? hit.Line : null;
					break;
				case Button b: hit.Line = hit.Text = b.Text; break;
				case Image img when TapTarget(img) != null && ImageName(img.Source) is string name:
					hit.Text = name;
					hit.Line = $"[image {name}]";
					break;
				case Switch sw:
					hit.Text = sw.StyleId ?? ((IElementController)sw.Parent).LogicalChildren.TakeWhile(c => c != sw).OfType<Label>().LastOrDefault()?.Text;
					hit.Line = $"[switch {hit.Text}] " + (sw.IsToggled ? "on" : "off");
					break;
				case Picker pk:
					hit.Line = $"[picker {pk.StyleId}] {(pk.SelectedIndex >= 0 ? pk.Items[pk.SelectedIndex] : pk.Title)} ({string.Join(", ", pk.Items)})";
					break;
				case InputView iv:
					var shown = string.IsNullOrEmpty(iv.Text) ? iv.Placeholder : iv is Entry en && en.IsPassword ? new string('•', iv.Text.Length) : iv.Text;
					hit.Line = $"[entry {iv.StyleId}] {shown}";
					break;
				case WebView web: hit.Line = "[web] " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.BaseUrl); break;
				case ProgressBar bar: hit.Line = "[progress] " + bar.Progress.ToString("0.##", CultureInfo.InvariantCulture); break;
				case ListView lv:
					if (lv.HeaderElement != null) Add(w, lv.HeaderElement, row);
					var items = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
					// Every row of every group is built at once, where a phone's ListView builds
					// cells only as they scroll into view.
					for (int g = 0; g < (lv.IsGroupingEnabled ? items.Count : 1); g++) {
						var group = lv.IsGroupingEnabled ? items.GetGroup(g) : items;
						if (lv.IsGroupingEnabled) AddCell(w, group.HeaderContent, row);
						for (int i = 0; i < group.Count; i++) {
							var cell = group[i];
							int gi = g, ii = i;
							w.Rows.Add(lv.IsGroupingEnabled ? () => lv.NotifyRowTapped(gi, ii, cell) : (Action)(() => lv.NotifyRowTapped(ii, cell)));
							w.Hits.Add(new Hit { E = cell, Row = w.Rows.Count });
							AddCell(w, cell, w.Rows.Count);
						}
					}
					if (lv.FooterElement != null) Add(w, lv.FooterElement, row);
					return;
				case TableView tv:
					foreach (var section in tv.Root) {
						if (!string.IsNullOrEmpty(section.Title)) w.Hits.Add(new Hit { E = tv, Line = section.Title, Row = row });
						foreach (var cell in section) AddCell(w, cell, row);
					}
					return;
				case SelectableItemsView cv:
					foreach (var item in cv.ItemsSource ?? new object[0]) {
						// A row tap sets SelectedItem whatever SelectionMode is, while on a phone
						// a CollectionView with SelectionMode None selects nothing on tap.
						w.Rows.Add(() => cv.SelectedItem = item);
						w.Hits.Add(new Hit { E = cv, Row = w.Rows.Count });
						Add(w, ItemView(cv, item), w.Rows.Count);
					}
					return;
			}
			var children = ((IElementController)e).LogicalChildren.AsEnumerable();
			if (e is Grid) children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c));
			foreach (var child in children.ToList()) Add(w, child, row);
		}

		static void AddCell(Walk w, Cell cell, int row) {
			if (cell == null) return;
			Realize(cell);
			string line = null;
			switch (cell) {
				case ViewCell vc when vc.View != null: Add(w, vc.View, row); break;
				case TextCell tc: line = string.IsNullOrEmpty(tc.Detail) ? tc.Text : tc.Text + " | " + tc.Detail; break;
				case SwitchCell sc: line = (sc.On ? "[on] " : "[off] ") + sc.Text; break;
				case EntryCell ec: line = $"[entry {ec.StyleId}] {ec.Label} {(string.IsNullOrEmpty(ec.Text) ? ec.Placeholder : ec.Text)}"; break;
			}
			if (line != null) w.Hits.Add(new Hit { E = cell, Line = line, Row = row, Text = (cell as SwitchCell)?.Text });
			if (cell.HasContextActions) foreach (var m in cell.ContextActions) w.Hits.Add(Item(m, "action", row));
		}

		// The view that a CollectionView's renderer builds for an item, kept per item.
		static View ItemView(ItemsView cv, object item) {
			var views = s_itemViews.GetOrCreateValue(cv);
			if (views.TryGetValue(item ?? cv, out var view)) return view;
			var template = cv.ItemTemplate is DataTemplateSelector s ? s.SelectTemplate(item, cv) : cv.ItemTemplate;
			view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
			view.BindingContext = item;
			cv.AddLogicalChild(view);
			Realize(view);
			return views[item ?? cv] = view;
		}
	}
}
