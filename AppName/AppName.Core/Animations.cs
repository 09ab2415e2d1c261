/*
 * Turns numbers into visual changes on Xamarin.Forms elements. ScrollViewScrollBehavior exposes a
 * scroll view's offset as a read-only bindable value. Each Animated behavior takes a bindable
 * Progress and writes something derived from it to the element it is attached to. Every
 * Progress-related property is registered with Update as its callback, and Update calls Apply only
 * while a target is attached. Apply works out the value in the base class and hands it to the
 * subclass's two-argument Apply, which writes one property; the loop behaviors carry only an
 * IsRunning flag.
 */
using System;
using Xamarin.Forms;

namespace AppName.Core
{
	/// <summary>
	/// Chosen per interval behavior and mapped onto the matching Xamarin.Forms easing in Fraction;
	/// Linear is both the default and the fallback for any other value.
	/// </summary>
	public enum EasingType
	{
		Linear,
		CubicIn,
		CubicOut,
		CubicInOut
	}

	// Publishes the vertical scroll offset of the scroll view it is attached to.
	public class ScrollViewScrollBehavior : Behavior<ScrollView>
	{
		/// <summary>
		/// The key stays private, so only OnScrolled can set the value; other code gets the
		/// read-only AbsoluteScrollYProperty to bind to.
		/// </summary>
		static readonly BindablePropertyKey AbsoluteScrollYPropertyKey = BindableProperties.ReadOnly<ScrollViewScrollBehavior, double>(nameof(AbsoluteScrollY));
		public static readonly BindableProperty AbsoluteScrollYProperty = AbsoluteScrollYPropertyKey.BindableProperty;

		public double AbsoluteScrollY => (double)GetValue(AbsoluteScrollYProperty);
		public ScrollOrientation Mode { get; set; } = ScrollOrientation.Vertical;
		public double TriggerHeight { get; set; }

		protected override void OnAttachedTo(ScrollView bindable)
		{
			base.OnAttachedTo(bindable);
			// Subscribed on attach and removed in OnDetachingFrom, so the scroll view stops
			// calling into a behavior once it is detached.
			bindable.Scrolled += OnScrolled;
		}

		protected override void OnDetachingFrom(ScrollView bindable)
		{
			bindable.Scrolled -= OnScrolled;
			base.OnDetachingFrom(bindable);
		}

		/// <summary>
		/// Math.Abs turns a negative offset, such as a ScrollY of -20, into 20, so bindings never
		/// receive a negative number.
		/// </summary>
		void OnScrolled(object sender, ScrolledEventArgs e) => SetValue(AbsoluteScrollYPropertyKey, Math.Abs(e.ScrollY));
	}

	// Writes a value derived from Progress to the element it is attached to.
	public abstract class AnimatedBaseBehavior : Behavior<VisualElement>
	{
		public static readonly BindableProperty ProgressProperty = BindableProperties.Create<AnimatedBaseBehavior, double>(nameof(Progress), 0d, a => a.Update());

		public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }

		protected VisualElement Target { get; private set; }

		protected override void OnAttachedTo(VisualElement bindable)
		{
			base.OnAttachedTo(bindable);
			// Target is set before the first Update so the initial Apply runs with the current
			// Progress as soon as the behavior is attached.
			Target = bindable;
			Update();
		}

		protected override void OnDetachingFrom(VisualElement bindable)
		{
			// Cleared so that later property changes still reach Update but write nothing to the
			// element that was left.
			Target = null;
			base.OnDetachingFrom(bindable);
		}

		/// <summary>
		/// Called from every property callback; before attaching or after detaching it does
		/// nothing, so properties can be set in any order.
		/// </summary>
		protected void Update()
		{
			if (Target != null)
				Apply(Target);
		}

		protected abstract void Apply(VisualElement target);
	}

	// Progress between ProgressStart and ProgressEnd as an eased fraction from 0 to 1.
	public abstract class AnimatedIntervalBaseBehavior : AnimatedBaseBehavior
	{
		public static readonly BindableProperty ProgressStartProperty = BindableProperties.Create<AnimatedIntervalBaseBehavior, double>(nameof(ProgressStart), 0d, a => a.Update());
		public static readonly BindableProperty ProgressEndProperty = BindableProperties.Create<AnimatedIntervalBaseBehavior, double>(nameof(ProgressEnd), 0d, a => a.Update());
		public static readonly BindableProperty EasingProperty = BindableProperties.Create<AnimatedIntervalBaseBehavior, EasingType>(nameof(Easing), EasingType.Linear, a => a.Update());

		public double ProgressStart { get => (double)GetValue(ProgressStartProperty); set => SetValue(ProgressStartProperty, value); }
		public double ProgressEnd { get => (double)GetValue(ProgressEndProperty); set => SetValue(ProgressEndProperty, value); }
		public EasingType Easing { get => (EasingType)GetValue(EasingProperty); set => SetValue(EasingProperty, value); }

		// An empty interval (e.g. an end bound to a size not measured yet) stays at the start.
		protected double Fraction()
		{
			// Example: ProgressStart 100, ProgressEnd 300 and Progress 150 give a span of 200 and
			// t = 0.25; Linear returns 0.25, CubicIn returns 0.25³, about 0.0156.
			var span = ProgressEnd - ProgressStart;
			if (span <= 0)
				return 0;
			// Progress below ProgressStart clamps to 0 and beyond ProgressEnd to 1, so an
			// interpolated value never leaves its Start to End range.
			var t = Math.Max(0, Math.Min(1, (Progress - ProgressStart) / span));
			var easing = Easing == EasingType.CubicIn ? Xamarin.Forms.Easing.CubicIn
				: Easing == EasingType.CubicOut ? Xamarin.Forms.Easing.CubicOut
				: Easing == EasingType.CubicInOut ? Xamarin.Forms.Easing.CubicInOut : Xamarin.Forms.Easing.Linear;
			return easing.Ease(t);
		}
	}

	public abstract class AnimatedDouble : AnimatedIntervalBaseBehavior
	{
		/// <summary>
		/// Nullable with a null default: while either bound is unset, Apply leaves the element's
		/// property as it is instead of writing a value.
		/// </summary>
		public static readonly BindableProperty StartProperty = BindableProperties.Create<AnimatedDouble, double?>(nameof(Start), null, a => a.Update());
		public static readonly BindableProperty EndProperty = BindableProperties.Create<AnimatedDouble, double?>(nameof(End), null, a => a.Update());
		/// <summary>
		/// Defaults to 1 so the interpolated value passes through unchanged.
		/// </summary>
		public static readonly BindableProperty MultiplyValueProperty = BindableProperties.Create<AnimatedDouble, double>(nameof(MultiplyValue), 1d, a => a.Update());

		public double? Start { get => (double?)GetValue(StartProperty); set => SetValue(StartProperty, value); }
		public double? End { get => (double?)GetValue(EndProperty); set => SetValue(EndProperty, value); }
		public double MultiplyValue { get => (double)GetValue(MultiplyValueProperty); set => SetValue(MultiplyValueProperty, value); }

		protected override void Apply(VisualElement target)
		{
			// The value is (Start + (End - Start) * Fraction) * MultiplyValue; for example Start
			// 0, End 1, Fraction 0.25 and MultiplyValue 2 give 0.5.
			if (Start.HasValue && End.HasValue)
				Apply(target, (Start.Value + (End.Value - Start.Value) * Fraction()) * MultiplyValue);
		}

		protected abstract void Apply(VisualElement target, double value);
	}

	public class AnimatedOpacity : AnimatedDouble
	{
		protected override void Apply(VisualElement target, double value) => target.Opacity = value;
	}

	public class AnimatedTranslationY : AnimatedDouble
	{
		protected override void Apply(VisualElement target, double value) => target.TranslationY = value;
	}

	public class AnimatedScale : AnimatedDouble
	{
		protected override void Apply(VisualElement target, double value) => target.Scale = value;
	}

	// ValueBeforeThreshold while Progress is below Threshold, its negation from there on.
	public abstract class AnimatedBoolean : AnimatedBaseBehavior
	{
		public static readonly BindableProperty ThresholdProperty = BindableProperties.Create<AnimatedBoolean, double>(nameof(Threshold), 0d, a => a.Update());
		public static readonly BindableProperty ValueBeforeThresholdProperty = BindableProperties.Create<AnimatedBoolean, bool>(nameof(ValueBeforeThreshold), false, a => a.Update());

		public double Threshold { get => (double)GetValue(ThresholdProperty); set => SetValue(ThresholdProperty, value); }
		public bool ValueBeforeThreshold { get => (bool)GetValue(ValueBeforeThresholdProperty); set => SetValue(ValueBeforeThresholdProperty, value); }

		/// <summary>
		/// Example: Threshold 50 and ValueBeforeThreshold true give true at Progress 49 and false
		/// at 50 and above, because the comparison is strict.
		/// </summary>
		protected override void Apply(VisualElement target) => Apply(target, Progress < Threshold ? ValueBeforeThreshold : !ValueBeforeThreshold);

		protected abstract void Apply(VisualElement target, bool value);
	}

	public class AnimatedInputTransparent : AnimatedBoolean
	{
		protected override void Apply(VisualElement target, bool value) => target.InputTransparent = value;
	}

	public class AnimatedCustomBooleanProperty : AnimatedBoolean
	{
		public static readonly BindableProperty TargetPropertyProperty = BindableProperties.Create<AnimatedCustomBooleanProperty, BindableProperty>(nameof(TargetProperty), null, a => a.Update());

		public BindableProperty TargetProperty { get => (BindableProperty)GetValue(TargetPropertyProperty); set => SetValue(TargetPropertyProperty, value); }

		protected override void Apply(VisualElement target, bool value)
		{
			// The property to drive is given as a BindableProperty object; while it is null,
			// nothing is written.
			if (TargetProperty != null)
				target.SetValue(TargetProperty, value);
		}
	}

	// Background colour blended from Start to End by Progress; symmetric progress counts either
	// direction of a swipe alike.
	public class AnimatedBackgroundColor : AnimatedBaseBehavior
	{
		public static readonly BindableProperty StartProperty = BindableProperties.Create<AnimatedBackgroundColor, Color>(nameof(Start), Color.Default, a => a.Update());
		public static readonly BindableProperty EndProperty = BindableProperties.Create<AnimatedBackgroundColor, Color>(nameof(End), Color.Default, a => a.Update());
		public static readonly BindableProperty IsSymmetricProperty = BindableProperties.Create<AnimatedBackgroundColor, bool>(nameof(IsSymmetric), false, a => a.Update());

		public Color Start { get => (Color)GetValue(StartProperty); set => SetValue(StartProperty, value); }
		public Color End { get => (Color)GetValue(EndProperty); set => SetValue(EndProperty, value); }
		public bool IsSymmetric { get => (bool)GetValue(IsSymmetricProperty); set => SetValue(IsSymmetricProperty, value); }

		protected override void Apply(VisualElement target)
		{
			// An unset Start leaves the background untouched; an unset End falls back to Start,
			// which gives a constant colour.
			if (Start.IsDefault)
				return;
			var end = End.IsDefault ? Start : End;
			// Example: with IsSymmetric, Progress -0.5 and 0.5 both give t = 0.5; without it a
			// negative Progress clamps to 0 and stays at Start. Anything above 1 clamps to 1
			// either way.
			var t = Math.Max(0, Math.Min(1, IsSymmetric ? Math.Abs(Progress) : Progress));
			// Each channel, alpha included, is blended linearly on the 0 to 1 component scale of
			// Color.
			target.BackgroundColor = new Color(Start.R + (end.R - Start.R) * t, Start.G + (end.G - Start.G) * t, Start.B + (end.B - Start.B) * t, Start.A + (end.A - Start.A) * t);
		}
	}

	// Repeats an animation on the element while IsRunning; the movement itself is drawn by a renderer.
	public abstract class LoopBehaviorBase : Behavior<VisualElement>
	{
		public static readonly BindableProperty IsRunningProperty = BindableProperties.Create<LoopBehaviorBase, bool>(nameof(IsRunning));

		public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }
	}

	public class PulseLoop : LoopBehaviorBase
	{
	}

	public class KenBurnsLoop : LoopBehaviorBase
	{
	}
}
