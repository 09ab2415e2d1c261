/*
 * Provides XAML markup extensions that give a property different values by device orientation and
 * idiom. Each value is stored under its property's own name, so only values actually set take part
 * in the lookup. ProvideValue returns a binding to the shared OrientationSource; when IsLandscape
 * changes the binding runs its converter again, which picks the value for the new orientation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace AppName.Core
{
	// Value for the current orientation and device idiom: idiom and orientation first, then the
	// orientation alone, then Default. With none of them set the target keeps its own default.
	public abstract class OnOrientation<T> : IMarkupExtension<Binding>
	{
		/// <summary>
		/// An unset property has no entry, which is how Choose tells an explicit default(T) from no
		/// value.
		/// </summary>
		readonly Dictionary<string, T> values = new Dictionary<string, T>();

		public T Default { get => Get(); set => Set(value); }
		public T Portrait { get => Get(); set => Set(value); }
		public T Landscape { get => Get(); set => Set(value); }
		public T PortraitPhone { get => Get(); set => Set(value); }
		public T LandscapePhone { get => Get(); set => Set(value); }
		public T PortraitTablet { get => Get(); set => Set(value); }
		public T LandscapeTablet { get => Get(); set => Set(value); }
		public T PortraitDesktop { get => Get(); set => Set(value); }
		public T LandscapeDesktop { get => Get(); set => Set(value); }

		/// <summary>
		/// CallerMemberName fills in the calling property's name, such as LandscapePhone, so each
		/// property uses its own key.
		/// </summary>
		T Get([CallerMemberName] string name = null) => values.TryGetValue(name, out var value) ? value : default;

		void Set(T value, [CallerMemberName] string name = null) => values[name] = value;

		public Binding ProvideValue(IServiceProvider serviceProvider)
		{
			object fallback = null;
			if (serviceProvider?.GetService(typeof(IProvideValueTarget)) is IProvideValueTarget target)
				fallback = (target.TargetProperty as BindableProperty ?? (target.TargetObject as Setter)?.Property)?.DefaultValue;
			return new Binding(nameof(OrientationSource.IsLandscape), source: OrientationSource.Instance, converter: new Chooser(this, fallback));
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

		object Choose(bool landscape)
		{
			var orientation = landscape ? nameof(Landscape) : nameof(Portrait);
			// Any other idiom skips the combined key. Example: landscape on a tablet tries
			// LandscapeTablet, then Landscape, then Default.
			var idiom = Device.Idiom == TargetIdiom.Phone || Device.Idiom == TargetIdiom.Tablet || Device.Idiom == TargetIdiom.Desktop ? Device.Idiom.ToString() : null;
			foreach (var name in new[] { idiom == null ? null : orientation + idiom, orientation, nameof(Default) })
				if (name != null && values.TryGetValue(name, out var value))
					return value;
			return null;
		}

		sealed class Chooser : IValueConverter
		{
			readonly OnOrientation<T> owner;
			readonly object fallback;

			public Chooser(OnOrientation<T> owner, object fallback)
			{
				this.owner = owner;
				this.fallback = fallback;
			}

			// A null result leaves the target as it is when its default is not known.
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => owner.Choose(value is true) ?? fallback;

			/// <summary>
			/// Writing back through the binding throws.
			/// </summary>
			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
		}
	}

	public class OnOrientationDouble : OnOrientation<double> { }

	public class OnOrientationInt : OnOrientation<int> { }

	public class OnOrientationBool : OnOrientation<bool> { }

	public class OnOrientationThickness : OnOrientation<Thickness> { }

	public class OnOrientationLayoutOptions : OnOrientation<LayoutOptions> { }

	// Current orientation from the device info (its screen size when the orientation is unknown),
	// portrait when there is none; tells its bindings when the device turns.
	sealed class OrientationSource : INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance, so every extension binds to the same source and one device event
		/// updates them all.
		/// </summary>
		public static readonly OrientationSource Instance = new OrientationSource();

		DeviceInfo watched;

		public event PropertyChangedEventHandler PropertyChanged;

		public bool IsLandscape
		{
			get
			{
				DeviceInfo info;
				// If reading Device.Info throws InvalidOperationException or gives null, the
				// result is portrait.
				try { info = Device.Info; }
				catch (InvalidOperationException) { return false; }
				if (info == null)
					return false;
				// The handler is attached on the first read and again only when Device.Info is a
				// different object.
				if (watched != info) {
					watched = info;
					info.PropertyChanged += (s, e) => {
						if (e.PropertyName == nameof(DeviceInfo.CurrentOrientation) || e.PropertyName == nameof(DeviceInfo.ScaledScreenSize))
							PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLandscape)));
					};
				}
				switch (info.CurrentOrientation) {
					case DeviceOrientation.Landscape:
					case DeviceOrientation.LandscapeLeft:
					case DeviceOrientation.LandscapeRight:
						return true;
					case DeviceOrientation.Other:
						// Example: a scaled screen of 800 by 480 reads as landscape.
						return info.ScaledScreenSize.Width > info.ScaledScreenSize.Height;
					default:
						return false;
				}
			}
		}
	}
}
