/*
 * Declares attached bindable properties and plain data types that describe looks for other code to
 * read. They cover safe-area handling, gradients, corner radius and shadow on any view, the bar
 * background and title font of a navigation page, and the border style of a picker. Each static
 * class pairs its property fields with Get and Set accessors that only cast and forward to
 * GetValue and SetValue. Only the editor placeholder has a change callback, which copies the value
 * onto Editor.Placeholder. The gradient classes are plain objects whose colour stops are collected
 * in Colors.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace AppName.Core
{
	/// <summary>
	/// A flags enum: values combine bitwise, so Both is 3 and All is 15, and a check for one edge
	/// should test its bit rather than compare for equality.
	/// </summary>
	[Flags]
	public enum IOSSafeArea
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		Left = 4,
		Right = 8,
		Both = Top | Bottom,
		All = Top | Bottom | Left | Right
	}

	public enum BorderStyle
	{
		None,
		Rounded,
		RoundRect
	}

	public enum RadiusType
	{
		Absolute
	}

	// Drawing hints that a platform renderer reads; without one they are only kept.
	public static class Effects
	{
		/// <summary>
		/// The safe-area properties take IOSSafeArea flags, so a mix of edges such as Top | Left
		/// fits in one value.
		/// </summary>
		public static readonly BindableProperty ApplyIOSSafeAreaAsPaddingProperty = BindableProperties.Attached<IOSSafeArea>(typeof(Effects), "ApplyIOSSafeAreaAsPadding");
		public static readonly BindableProperty IOSSafeAreaBottomSizeProperty = BindableProperties.Attached<double>(typeof(Effects), "IOSSafeAreaBottomSize");
		public static readonly BindableProperty IgnoreIOSSafeAreaOnScrollViewProperty = BindableProperties.Attached<IOSSafeArea>(typeof(Effects), "IgnoreIOSSafeAreaOnScrollView");
		/// <summary>
		/// Gradient is abstract, so the value set here is a LinearGradient, a RadialGradient or
		/// another subclass.
		/// </summary>
		public static readonly BindableProperty BackgroundGradientProperty = BindableProperties.Attached<Gradient>(typeof(Effects), "BackgroundGradient");
		public static readonly BindableProperty CornerRadiusProperty = BindableProperties.Attached<double>(typeof(Effects), "CornerRadius");
		public static readonly BindableProperty ShadowProperty = BindableProperties.Attached<bool>(typeof(Effects), "Shadow");
		/// <summary>
		/// Defaults to Color.Default, whose IsDefault is true, so a reader can tell an unset colour
		/// from one that was given.
		/// </summary>
		public static readonly BindableProperty ShadowIOSColorProperty = BindableProperties.Attached<Color>(typeof(Effects), "ShadowIOSColor", Color.Default);

		public static IOSSafeArea GetApplyIOSSafeAreaAsPadding(BindableObject view) => (IOSSafeArea)view.GetValue(ApplyIOSSafeAreaAsPaddingProperty);
		public static void SetApplyIOSSafeAreaAsPadding(BindableObject view, IOSSafeArea value) => view.SetValue(ApplyIOSSafeAreaAsPaddingProperty, value);
		public static double GetIOSSafeAreaBottomSize(BindableObject view) => (double)view.GetValue(IOSSafeAreaBottomSizeProperty);
		public static void SetIOSSafeAreaBottomSize(BindableObject view, double value) => view.SetValue(IOSSafeAreaBottomSizeProperty, value);
		public static IOSSafeArea GetIgnoreIOSSafeAreaOnScrollView(BindableObject view) => (IOSSafeArea)view.GetValue(IgnoreIOSSafeAreaOnScrollViewProperty);
		public static void SetIgnoreIOSSafeAreaOnScrollView(BindableObject view, IOSSafeArea value) => view.SetValue(IgnoreIOSSafeAreaOnScrollViewProperty, value);
		public static Gradient GetBackgroundGradient(BindableObject view) => (Gradient)view.GetValue(BackgroundGradientProperty);
		public static void SetBackgroundGradient(BindableObject view, Gradient value) => view.SetValue(BackgroundGradientProperty, value);
		public static double GetCornerRadius(BindableObject view) => (double)view.GetValue(CornerRadiusProperty);
		public static void SetCornerRadius(BindableObject view, double value) => view.SetValue(CornerRadiusProperty, value);
		public static bool GetShadow(BindableObject view) => (bool)view.GetValue(ShadowProperty);
		public static void SetShadow(BindableObject view, bool value) => view.SetValue(ShadowProperty, value);
		public static Color GetShadowIOSColor(BindableObject view) => (Color)view.GetValue(ShadowIOSColorProperty);
		public static void SetShadowIOSColor(BindableObject view, Color value) => view.SetValue(ShadowIOSColorProperty, value);
	}

	// Navigation bar look of a NavigationPage, kept for a renderer.
	public static class GrialNavigationPage
	{
		public static readonly BindableProperty BarBackgroundProperty = BindableProperties.Attached<Gradient>(typeof(GrialNavigationPage), "BarBackground");
		/// <summary>
		/// BarBackgroundHeight and TitleFontSize default to -1, which no real height or font size
		/// takes, so the default can be told apart from any size a page sets.
		/// </summary>
		public static readonly BindableProperty BarBackgroundHeightProperty = BindableProperties.Attached<double>(typeof(GrialNavigationPage), "BarBackgroundHeight", -1d);
		public static readonly BindableProperty TitleFontFamilyProperty = BindableProperties.Attached<string>(typeof(GrialNavigationPage), "TitleFontFamily");
		public static readonly BindableProperty TitleFontSizeProperty = BindableProperties.Attached<double>(typeof(GrialNavigationPage), "TitleFontSize", -1d);
		public static readonly BindableProperty AndroidTitleBaselineCorrectionProperty = BindableProperties.Attached<double>(typeof(GrialNavigationPage), "AndroidTitleBaselineCorrection");
		public static readonly BindableProperty IsBarTransparentProperty = BindableProperties.Attached<bool>(typeof(GrialNavigationPage), "IsBarTransparent");

		public static Gradient GetBarBackground(BindableObject page) => (Gradient)page.GetValue(BarBackgroundProperty);
		public static void SetBarBackground(BindableObject page, Gradient value) => page.SetValue(BarBackgroundProperty, value);
		public static double GetBarBackgroundHeight(BindableObject page) => (double)page.GetValue(BarBackgroundHeightProperty);
		public static void SetBarBackgroundHeight(BindableObject page, double value) => page.SetValue(BarBackgroundHeightProperty, value);
		public static string GetTitleFontFamily(BindableObject page) => (string)page.GetValue(TitleFontFamilyProperty);
		public static void SetTitleFontFamily(BindableObject page, string value) => page.SetValue(TitleFontFamilyProperty, value);
		public static double GetTitleFontSize(BindableObject page) => (double)page.GetValue(TitleFontSizeProperty);
		public static void SetTitleFontSize(BindableObject page, double value) => page.SetValue(TitleFontSizeProperty, value);
		public static double GetAndroidTitleBaselineCorrection(BindableObject page) => (double)page.GetValue(AndroidTitleBaselineCorrectionProperty);
		public static void SetAndroidTitleBaselineCorrection(BindableObject page, double value) => page.SetValue(AndroidTitleBaselineCorrectionProperty, value);
		public static bool GetIsBarTransparent(BindableObject page) => (bool)page.GetValue(IsBarTransparentProperty);
		public static void SetIsBarTransparent(BindableObject page, bool value) => page.SetValue(IsBarTransparentProperty, value);
	}

	// An editor's placeholder, passed on to Editor.Placeholder.
	public static class EditorProperties
	{
		/// <summary>
		/// Whenever the attached value changes, the new value is copied onto Editor.Placeholder; on
		/// a bindable object that is not an Editor, the value is only stored.
		/// </summary>
		public static readonly BindableProperty PlaceholderProperty = BindableProperties.Attached<string>(typeof(EditorProperties), "Placeholder", changed: (b, o, n) => {
			if (b is Editor editor)
				editor.Placeholder = (string)n;
		});

		public static string GetPlaceholder(BindableObject editor) => (string)editor.GetValue(PlaceholderProperty);
		public static void SetPlaceholder(BindableObject editor, string value) => editor.SetValue(PlaceholderProperty, value);
	}

	public static class PickerProperties
	{
		public static readonly BindableProperty BorderStyleProperty = BindableProperties.Attached<BorderStyle>(typeof(PickerProperties), "BorderStyle");

		public static BorderStyle GetBorderStyle(BindableObject picker) => (BorderStyle)picker.GetValue(BorderStyleProperty);
		public static void SetBorderStyle(BindableObject picker, BorderStyle value) => picker.SetValue(BorderStyleProperty, value);
	}

	/// <summary>
	/// ContentProperty makes GradientColor elements written inside a gradient in XAML go into
	/// Colors.
	/// </summary>
	[ContentProperty(nameof(Colors))]
	public abstract class Gradient
	{
		/// <summary>
		/// Get-only and created with each instance, so stops are added to the list rather than
		/// replacing it, in the order they are given.
		/// </summary>
		public List<GradientColor> Colors { get; } = new List<GradientColor>();
	}

	public class LinearGradient : Gradient
	{
		public double Angle { get; set; }
	}

	public class RadialGradient : Gradient
	{
		/// <summary>
		/// The centre defaults to 0.5, 0.5, while Radius is left at 0.
		/// </summary>
		public double CenterX { get; set; } = 0.5;
		public double CenterY { get; set; } = 0.5;
		public double Radius { get; set; }
		/// <summary>
		/// RadiusType has a single member, Absolute, which is also the value a new gradient starts
		/// with.
		/// </summary>
		public RadiusType RadiusType { get; set; }
	}

	public class GradientColor
	{
		public Color Color { get; set; }
		/// <summary>
		/// Position defaults to -1, which differs from any stop placed from 0 upward; Opacity
		/// defaults to 1, so a stop given only a Color is fully opaque.
		/// </summary>
		public double Position { get; set; } = -1;
		public double Opacity { get; set; } = 1;
	}
}
