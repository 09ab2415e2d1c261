/*
 * A checkbox view whose look comes from a control template and whose state is one bindable flag.
 * The template is picked once a parent is set. OnApplyTemplate then shares the binding context and
 * shows the part for the current state. Every later change of IsChecked shows it again through the
 * property callback, and each change of binding context is passed on to the template. Parts are
 * looked up by template name first, then by StyleId anywhere under the checkbox.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AppName.Core
{
	// A tap toggles IsChecked. The control template shows its part named "Checked" while checked
	// and the part named "Unchecked" otherwise; without a template of its own the checkbox takes
	// the application's "CheckboxTemplate".
	public class Checkbox : ContentView
	{
		/// <summary>
		/// TwoWay by default, so a tap writes back to a bound source; the callback redraws the
		/// marks on every change.
		/// </summary>
		public static readonly BindableProperty IsCheckedProperty = BindableProperties.Create<Checkbox, bool>(nameof(IsChecked), false, c => c.ShowState(), BindingMode.TwoWay);
		public static readonly BindableProperty IconFontSizeProperty = BindableProperties.Create<Checkbox, double>(nameof(IconFontSize), 14d);
		public static readonly BindableProperty SubTextProperty = BindableProperties.Create<Checkbox, string>(nameof(SubText));
		public static readonly BindableProperty TextMessagesProperty = BindableProperties.Create<Checkbox, string>(nameof(TextMessages));
		public static readonly BindableProperty IndividualCheckColorProperty = BindableProperties.Create<Checkbox, bool>(nameof(IndividualCheckColor));
		public static readonly BindableProperty UncheckedBackgroundColorProperty = BindableProperties.Create<Checkbox, Color>(nameof(UncheckedBackgroundColor), Color.Default);
		public static readonly BindableProperty UncheckedBorderColorProperty = BindableProperties.Create<Checkbox, Color>(nameof(UncheckedBorderColor), Color.Default);
		public static readonly BindableProperty CheckedBorderColorProperty = BindableProperties.Create<Checkbox, Color>(nameof(CheckedBorderColor), Color.Default);
		public static readonly BindableProperty CheckedBackgroundColorProperty = BindableProperties.Create<Checkbox, Color>(nameof(CheckedBackgroundColor), Color.Default);
		public static readonly BindableProperty IconColorProperty = BindableProperties.Create<Checkbox, Color>(nameof(IconColor), Color.Default);

		/// <summary>
		/// Built once and shared by every checkbox with no template of its own: a two-column grid
		/// with both marks stacked in the first column, one visible at a time, and the checkbox's
		/// content in the second.
		/// </summary>
		static readonly ControlTemplate FallbackTemplate = new ControlTemplate(() => {
			var root = new Grid { ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = GridLength.Auto } } };
			var names = new NameScope();
			NameScope.SetNameScope(root, names);
			// Each mark is registered under its part name in the grid's name scope and also given
			// that StyleId, so both GetTemplateChild and the StyleId search in Part can find it.
			foreach (var part in new[] { ("Unchecked", "\u2610"), ("Checked", "\u2611") }) {
				var mark = new Label { Text = part.Item2, StyleId = part.Item1, VerticalOptions = LayoutOptions.Center };
				((INameScope)names).RegisterName(part.Item1, mark);
				root.Children.Add(mark);
			}
			root.Children.Add(new ContentPresenter(), 1, 0);
			return root;
		});

		public Checkbox()
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (s, e) => {
				// A disabled or input-transparent checkbox ignores taps, even though the
				// recognizer stays attached.
				if (IsEnabled && !InputTransparent)
					IsChecked = !IsChecked;
			};
			GestureRecognizers.Add(tap);
		}

		public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
		public double IconFontSize { get => (double)GetValue(IconFontSizeProperty); set => SetValue(IconFontSizeProperty, value); }
		public string SubText { get => (string)GetValue(SubTextProperty); set => SetValue(SubTextProperty, value); }
		public string TextMessages { get => (string)GetValue(TextMessagesProperty); set => SetValue(TextMessagesProperty, value); }
		public bool IndividualCheckColor { get => (bool)GetValue(IndividualCheckColorProperty); set => SetValue(IndividualCheckColorProperty, value); }
		public Color UncheckedBackgroundColor { get => (Color)GetValue(UncheckedBackgroundColorProperty); set => SetValue(UncheckedBackgroundColorProperty, value); }
		public Color UncheckedBorderColor { get => (Color)GetValue(UncheckedBorderColorProperty); set => SetValue(UncheckedBorderColorProperty, value); }
		public Color CheckedBorderColor { get => (Color)GetValue(CheckedBorderColorProperty); set => SetValue(CheckedBorderColorProperty, value); }
		public Color CheckedBackgroundColor { get => (Color)GetValue(CheckedBackgroundColorProperty); set => SetValue(CheckedBackgroundColorProperty, value); }
		public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }

		protected override void OnParentSet()
		{
			base.OnParentSet();
			// Only a checkbox without a template of its own gets one; a "CheckboxTemplate"
			// resource that is missing, or is not a ControlTemplate, falls back to the built-in
			// template.
			if (ControlTemplate == null) {
				object template = null;
				Application.Current?.Resources?.TryGetValue("CheckboxTemplate", out template);
				ControlTemplate = template as ControlTemplate ?? FallbackTemplate;
			}
		}

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The template's children exist only from here on, so this is the first point where
			// the binding context can reach them and the parts can be found.
			ShareBindingContext();
			ShowState();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			ShareBindingContext();
		}

		// Forms passes no binding context into the control template, nor into the content that moves
		// into the template's presenter: both take the checkbox's.
		void ShareBindingContext()
		{
			// Runs for the template's children and then for Content, so bindings in the presented
			// content also resolve against the checkbox's context.
			foreach (var child in LogicalChildren)
				SetInheritedBindingContext(child, BindingContext);
			if (Content != null)
				SetInheritedBindingContext(Content, BindingContext);
		}

		void ShowState()
		{
			// Before a template is applied neither part is found and nothing changes; a template
			// that names only one part leaves the other state without a visible mark.
			if (Part("Checked") is VisualElement on)
				on.IsVisible = IsChecked;
			if (Part("Unchecked") is VisualElement off)
				off.IsVisible = !IsChecked;
		}

		/// <summary>
		/// A template name wins over a StyleId.
		/// </summary>
		object Part(string name) => GetTemplateChild(name) ?? FindByStyleId(this, name);

		/// <summary>
		/// Depth-first over logical children, returning the first element whose StyleId matches, or
		/// null when none does.
		/// </summary>
		static Element FindByStyleId(Element element, string name)
		{
			foreach (var child in element.LogicalChildren) {
				if (child.StyleId == name)
					return child;
				if (FindByStyleId(child, name) is Element found)
					return found;
			}
			return null;
		}
	}
}
