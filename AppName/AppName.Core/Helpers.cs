/*
 * Supplies the controls' shared plumbing: typed bindable property factories, a null-tolerant item
 * list, template-based view creation, reading a property path by reflection, number conversion,
 * and a watcher that turns collection events into one callback. Controls create a
 * CollectionWatcher with their rebuild method and call Watch from their ItemsSource change
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace AppName.Core
{
	// Shared plumbing of the controls: bindable property creation, item lists and templates.
	static class BindableProperties
	{
		/// <summary>
		/// The untyped change delegate is wrapped so the callback gets only the owner cast to
		/// TOwner; old and new values are dropped, so callbacks reread the property.
		/// </summary>
		public static BindableProperty Create<TOwner, TValue>(string name, TValue defaultValue = default, Action<TOwner> changed = null, BindingMode mode = BindingMode.OneWay)
			where TOwner : BindableObject =>
			BindableProperty.Create(name, typeof(TValue), typeof(TOwner), defaultValue, mode,
				propertyChanged: changed == null ? null : (b, o, n) => changed((TOwner)b));

		public static BindablePropertyKey ReadOnly<TOwner, TValue>(string name, TValue defaultValue = default) =>
			BindableProperty.CreateReadOnly(name, typeof(TValue), typeof(TOwner), defaultValue);

		public static BindableProperty Attached<TValue>(Type owner, string name, TValue defaultValue = default, BindableProperty.BindingPropertyChangedDelegate changed = null) =>
			BindableProperty.CreateAttached(name, typeof(TValue), owner, defaultValue, propertyChanged: changed);
	}

	static class Util
	{
		/// <summary>
		/// A null source gives an empty new list, so callers can loop without a null check.
		/// </summary>
		public static List<object> List(IEnumerable source) => source?.Cast<object>().ToList() ?? new List<object>();

		// Builds the view for one item; a template whose root is a ViewCell gives the cell's view.
		public static View Create(DataTemplate template, object item, BindableObject container)
		{
			if (template is DataTemplateSelector selector)
				template = selector.SelectTemplate(item, container);
			var content = template?.CreateContent();
			var view = content is ViewCell cell ? cell.View : content as View ?? new Label { Text = item?.ToString() };
			view.BindingContext = item;
			return view;
		}

		public static object Read(object item, string path)
		{
			if (string.IsNullOrEmpty(path) || path == ".")
				return item;
			foreach (var part in path.Split('.'))
				item = item?.GetType().GetProperty(part)?.GetValue(item);
			return item;
		}

		public static bool TryNumber(object value, out double number)
		{
			number = 0;
			// Strings are first tried with invariant parsing, so "abc" returns false instead of
			// throwing.
			if (!(value is IConvertible convertible) || value is string s && !double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out _))
				return false;
			try { number = convertible.ToDouble(CultureInfo.InvariantCulture); return true; }
			catch (Exception e) when (e is FormatException || e is InvalidCastException) { return false; }
		}
	}

	// Calls back when an items source is replaced or, if it notifies, when its content changes.
	sealed class CollectionWatcher
	{
		readonly Action changed;
		INotifyCollectionChanged source;

		public CollectionWatcher(Action changed) => this.changed = changed;

		public void Watch(object value)
		{
			if (source != null)
				source.CollectionChanged -= OnChanged;
			source = value as INotifyCollectionChanged;
			if (source != null)
				source.CollectionChanged += OnChanged;
			changed();
		}

		void OnChanged(object sender, NotifyCollectionChangedEventArgs e) => changed();
	}
}
