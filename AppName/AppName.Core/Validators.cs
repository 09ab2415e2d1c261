using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace AppName.Core
{
	// Checks the entry's text on every change; an empty entry counts as valid, so no error shows before typing.
	public abstract class EntryValidatorBehavior : Behavior<Entry>
	{
		public static readonly BindableProperty IsValidProperty = BindableProperties.Create<EntryValidatorBehavior, bool>(nameof(IsValid), true);

		public bool IsValid { get => (bool)GetValue(IsValidProperty); set => SetValue(IsValidProperty, value); }

		protected Entry Entry { get; private set; }

		protected override void OnAttachedTo(Entry bindable)
		{
			base.OnAttachedTo(bindable);
			Entry = bindable;
			bindable.TextChanged += OnTextChanged;
			if (!string.IsNullOrEmpty(bindable.Text))
				Validate();
		}

		protected override void OnDetachingFrom(Entry bindable)
		{
			bindable.TextChanged -= OnTextChanged;
			Entry = null;
			base.OnDetachingFrom(bindable);
		}

		protected void Validate()
		{
			if (Entry != null)
				IsValid = string.IsNullOrEmpty(Entry.Text) || Check(Entry.Text);
		}

		protected abstract bool Check(string text);

		void OnTextChanged(object sender, TextChangedEventArgs e) => Validate();
	}

	public class EmailValidatorBehavior : EntryValidatorBehavior
	{
		static readonly Regex Email = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

		protected override bool Check(string text) => Email.IsMatch(text);
	}

	public class NumberValidatorBehavior : EntryValidatorBehavior
	{
		// ASCII digits only: the pages parse the number with ulong.TryParse, which takes no other digits.
		protected override bool Check(string text) => text.All(c => c >= '0' && c <= '9');
	}

	// Valid when the entry's text equals TextToMatch.
	public class TextMatchValidatorBehavior : EntryValidatorBehavior
	{
		public static readonly BindableProperty TextToMatchProperty = BindableProperties.Create<TextMatchValidatorBehavior, string>(nameof(TextToMatch), null, v => {
			if (!string.IsNullOrEmpty(v.Entry?.Text))
				v.Validate();
		});

		public string TextToMatch { get => (string)GetValue(TextToMatchProperty); set => SetValue(TextToMatchProperty, value); }

		protected override bool Check(string text) => text == (TextToMatch ?? string.Empty);
	}
}
