/*
 * Value converters and template selectors for bindings. The converters map a bound value to one of
 * two configured results, to a bool, to upper-case text, or to a list that an items view can
 * repeat over. Most of them support only Convert and throw NotSupportedException from ConvertBack.
 * Numeric tests rely on Util.TryNumber, and the selectors read a named member of the item through
 * Util.Read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace AppName.Core
{
	public class BooleanToObjectConverter<T> : IValueConverter
	{
		public T TrueValue { get; set; }
		public T FalseValue { get; set; }

		/// <summary>
		/// Only a boxed true picks TrueValue; false, null and any other type, such as the string
		/// "true", give FalseValue.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is true ? TrueValue : FalseValue;

		/// <summary>
		/// Converting back reports whether the value equals TrueValue, so anything else, FalseValue
		/// included, becomes false.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Equals(value, TrueValue);
	}

	// Gives TrueValue when the number passes the test, FalseValue otherwise (also for a non-number).
	public abstract class NumberToObjectConverter<T> : IValueConverter
	{
		public T TrueValue { get; set; }
		public T FalseValue { get; set; }

		protected abstract bool Test(double value);

		/// <summary>
		/// A value that TryNumber cannot read gives FalseValue, the same as a number that fails
		/// Test.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
			Util.TryNumber(value, out var number) && Test(number) ? TrueValue : FalseValue;

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}

	public class GreaterThanConverter<T> : NumberToObjectConverter<T>
	{
		public double Threshold { get; set; }

		/// <summary>
		/// Strictly greater: with Threshold 5, the value 5 gives FalseValue and 5.1 gives
		/// TrueValue.
		/// </summary>
		protected override bool Test(double value) => value > Threshold;
	}

	public class GreaterThanOrEqualConverter<T> : NumberToObjectConverter<T>
	{
		public double Threshold { get; set; }

		protected override bool Test(double value) => value >= Threshold;
	}

	public class GreaterThanZeroConverter<T> : NumberToObjectConverter<T>
	{
		protected override bool Test(double value) => value > 0;
	}

	public class LessThanZeroConverter<T> : NumberToObjectConverter<T>
	{
		protected override bool Test(double value) => value < 0;
	}

	public class GreaterThanOrEqualConverter : IValueConverter
	{
		public double Threshold { get; set; }

		/// <summary>
		/// Returns a bool rather than a configured object; a value that is not a number gives
		/// false.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Util.TryNumber(value, out var number) && number >= Threshold;

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}

	public class LessThanConverter : IValueConverter
	{
		public double Threshold { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Util.TryNumber(value, out var number) && number < Threshold;

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}

	public class NegateBooleanConverter : IValueConverter
	{
		/// <summary>
		/// Null and non-bool values count as false and so give true; ConvertBack applies the same
		/// negation, which makes the converter its own inverse.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is true);

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is true);
	}

	public class IsNotNullConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}

	public class IsNotEmptyStringConverter : IValueConverter
	{
		/// <summary>
		/// Any value is turned into text first, so a number counts as non-empty; null gives false.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value?.ToString());

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}

	public class ToUpperConverter : IValueConverter
	{
		/// <summary>
		/// Null stays null, and when no culture is passed the current culture's casing rules are
		/// used; ConvertBack hands the value back unchanged.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.ToString().ToUpper(culture ?? CultureInfo.CurrentCulture);

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
	}

	// Splits a list into consecutive groups of the size given as parameter.
	public class ListToGroupsConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A value that is not enumerable gives null rather than an empty list.
			if (!(value is IEnumerable items))
				return null;
			// The parameter is read as an integer in the invariant culture, with 1 when it is
			// absent and anything below 1 raised to 1; text that Convert.ToInt32 cannot parse
			// throws. Example: 7 items with parameter 3 give the groups 0-2, 3-5 and 6.
			var size = Math.Max(1, System.Convert.ToInt32(parameter ?? 1, CultureInfo.InvariantCulture));
			return Util.List(items).Select((item, index) => new { item, index }).GroupBy(x => x.index / size)
				.Select(g => new Group(g.Select(x => x.item).ToList())).ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

		public class Group
		{
			public Group(IList list) => List = list;

			public IList List { get; }
		}
	}

	// Turns one object into as many entries as the parameter says, each with its position.
	public class OneToManyConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var count = System.Convert.ToInt32(parameter ?? 1, CultureInfo.InvariantCulture);
			// Example: parameter 3 gives entries at positions 0, 1 and 2, each holding the same
			// value; zero or a negative count gives an empty list.
			return Enumerable.Range(0, Math.Max(0, count)).Select(i => new Entry(i, value)).ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

		public class Entry
		{
			public Entry(int position, object value)
			{
				Position = position;
				Value = value;
			}

			public int Position { get; }

			public object Value { get; }
		}
	}

	public class BoolMemberTemplateSelector : DataTemplateSelector
	{
		public string MemberName { get; set; }
		public DataTemplate TrueDataTemplate { get; set; }
		public DataTemplate FalseDataTemplate { get; set; }

		/// <summary>
		/// Only a member value that is a boxed true picks TrueDataTemplate; false, null or a
		/// non-bool falls to FalseDataTemplate.
		/// </summary>
		protected override DataTemplate OnSelectTemplate(object item, BindableObject container) =>
			Util.Read(item, MemberName) is true ? TrueDataTemplate : FalseDataTemplate;
	}

	public class IntMemberTemplateSelectorItem
	{
		public int Value { get; set; }
		public DataTemplate DataTemplate { get; set; }
	}

	public class IntMemberTemplateSelector : DataTemplateSelector
	{
		public string MemberName { get; set; }
		public IList<IntMemberTemplateSelectorItem> Items { get; } = new List<IntMemberTemplateSelectorItem>();

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			var value = Util.Read(item, MemberName);
			// The first item with a matching Value wins; a member value that is not an int, or
			// that matches no item, gives a null template.
			return Items.FirstOrDefault(i => value is int number && number == i.Value)?.DataTemplate;
		}
	}
}
