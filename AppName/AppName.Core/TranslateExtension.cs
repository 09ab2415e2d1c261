using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.Core
{
	public enum TranslateExtensionMode
	{
		Binding,
		Text
	}

	// Text for a key of the app's string table, which the app registers as the application
	// resource "DefaultStringResources"; a key the table lacks gives the key itself.
	[ContentProperty(nameof(Key))]
	public class TranslateExtension : IMarkupExtension<Binding>
	{
		public string Key { get; set; }

		public IValueConverter Converter { get; set; }

		public TranslateExtensionMode Mode { get; set; }

		public Binding ProvideValue(IServiceProvider serviceProvider) =>
			new Binding(nameof(Translation.Text), BindingMode.OneWay, Converter, source: new Translation(Key));

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			if (Mode == TranslateExtensionMode.Binding)
				return ProvideValue(serviceProvider);
			var text = Translate(Key);
			return Converter == null ? text : Converter.Convert(text, typeof(string), null, CultureInfo.CurrentUICulture);
		}

		internal static string Translate(string key)
		{
			object table = null;
			if (string.IsNullOrEmpty(key) || Application.Current?.Resources?.TryGetValue("DefaultStringResources", out table) != true || table == null)
				return key;
			var property = table.GetType().GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
			return property?.GetValue(table) as string ?? key;
		}

		// The string is looked up when the binding is applied, so the table may be registered
		// after the extension was made.
		sealed class Translation
		{
			readonly string key;

			public Translation(string key) => this.key = key;

			public string Text => Translate(key);
		}
	}
}
