/*
 * Runs a modal walkthrough. The page's XAML children go into one grid as overlapping steps, only
 * one of them visible at a time, and each step learns through events when the walkthrough starts,
 * when it is shown and when it is left. The first OnAppearing starts every step and shows step 0.
 * MoveNext then hides the current step and shows the next, or pops the modal page after the last
 * one. Reset is an animation step that sets a target's opacity, scale, translation or rotation
 * immediately, changing only the values that were given.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamanimation;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A walkthrough: the steps written inside the page, shown one at a time. MoveNext goes to the
    /// next step, or closes the walkthrough from the last one; Close dismisses it.
    /// </summary>
    [ContentProperty(nameof(Steps))]
    public class WalkthroughBasePage : ContentPage
    {
        /// <summary>
        /// Every step sits in the same grid cell, so the steps overlap, and visibility alone
        /// decides which one is seen.
        /// </summary>
        readonly Grid steps = new Grid();
        /// <summary>
        /// A value of -1 means not yet started. Once a step has been shown, the value stays at 0 or
        /// above, so a later OnAppearing (for example, on returning from another page) does not
        /// restart the walkthrough.
        /// </summary>
        int current = -1;

        public WalkthroughBasePage() => Content = steps;

        /// <summary>
        /// Steps is the grid's own child list, and ContentProperty sends the page's XAML children
        /// here. Each child must be a WalkthroughBaseStepItemTemplate, or the casts below throw.
        /// </summary>
        public IList<View> Steps => steps.Children;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (current >= 0)
                return;
            // The typed foreach casts every child, so a view of any other type throws
            // InvalidCastException here.
            foreach (WalkthroughBaseStepItemTemplate step in Steps)
                step.RaiseItemInitialized();
            // Showing step 0 requires at least one step; with none, the indexer throws.
            Show(0);
        }

        /// <summary>
        /// MoveNext must be called only after the page has appeared, because while current is -1,
        /// reading Steps[current] throws.
        /// </summary>
        protected Task MoveNext()
        {
            // With 3 steps and current at 2, the page closes instead of showing index 3. The last
            // step therefore receives no disappearing event.
            if (current == Steps.Count - 1)
                return Close();
            ((WalkthroughBaseStepItemTemplate)Steps[current]).RaiseItemDisappearing();
            Show(current + 1);
            return Task.CompletedTask;
        }

        /// <summary>
        /// PopModalAsync pops the top modal page, so the page must have been pushed modally for
        /// this call to close the walkthrough.
        /// </summary>
        protected Task Close() => Navigation.PopModalAsync();

        /// <summary>
        /// The index is stored first, then only that step is made visible, and its appearing event
        /// comes last, so a handler finds its own step already visible and current already updated.
        /// </summary>
        void Show(int index)
        {
            current = index;
            for (var i = 0; i < Steps.Count; i++)
                Steps[i].IsVisible = i == index;
            ((WalkthroughBaseStepItemTemplate)Steps[index]).RaiseItemAppearing();
        }
    }

    /// <summary>
    /// One step of a walkthrough, with the texts, icon, colours and image the page gives it, told
    /// when the walkthrough starts, when it is shown and when it is left.
    /// </summary>
    public class WalkthroughBaseStepItemTemplate : ContentView
    {
        public static readonly BindableProperty HeaderProperty = Create<string>(nameof(Header));
        public static readonly BindableProperty TextProperty = Create<string>(nameof(Text));
        public static readonly BindableProperty ButtonTextProperty = Create<string>(nameof(ButtonText));
        public static readonly BindableProperty IconTextProperty = Create<string>(nameof(IconText));
        public static readonly BindableProperty IconColorProperty = Create(nameof(IconColor), Color.Default);
        public static readonly BindableProperty ButtonBackgroundColorProperty = Create(nameof(ButtonBackgroundColor), Color.Default);
        public static readonly BindableProperty StepBackgroundImageProperty = Create<ImageSource>(nameof(StepBackgroundImage));
        public static readonly BindableProperty TitleProperty = Create<string>(nameof(Title));

        public event EventHandler ItemInitialized;
        public event EventHandler ItemAppearing;
        public event EventHandler ItemDisappearing;

        public string Header { get => (string)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string ButtonText { get => (string)GetValue(ButtonTextProperty); set => SetValue(ButtonTextProperty, value); }
        public string IconText { get => (string)GetValue(IconTextProperty); set => SetValue(IconTextProperty, value); }
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }
        public Color ButtonBackgroundColor { get => (Color)GetValue(ButtonBackgroundColorProperty); set => SetValue(ButtonBackgroundColorProperty, value); }
        public ImageSource StepBackgroundImage { get => (ImageSource)GetValue(StepBackgroundImageProperty); set => SetValue(StepBackgroundImageProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        internal void RaiseItemInitialized() => ItemInitialized?.Invoke(this, EventArgs.Empty);
        internal void RaiseItemAppearing() => ItemAppearing?.Invoke(this, EventArgs.Empty);
        internal void RaiseItemDisappearing() => ItemDisappearing?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// For reference types such as string or ImageSource, the default argument makes the
        /// property's default null.
        /// </summary>
        static BindableProperty Create<T>(string name, T defaultValue = default) =>
            BindableProperty.Create(name, typeof(T), typeof(WalkthroughBaseStepItemTemplate), defaultValue);
    }

    /// <summary>
    /// Puts the target at once into the state given; only the properties set are changed.
    /// </summary>
    public class Reset : AnimationBase
    {
        /// <summary>
        /// NaN marks a property as not set, because any real number is a valid value to apply.
        /// </summary>
        public double Opacity { get; set; } = double.NaN;
        public double Scale { get; set; } = double.NaN;
        public double TranslateX { get; set; } = double.NaN;
        public double TranslateY { get; set; } = double.NaN;
        public double Rotation { get; set; } = double.NaN;

        /// <summary>
        /// Every value is applied at once and an already-completed task is returned, so this step
        /// has no duration and no easing.
        /// </summary>
        protected override Task BeginAnimation()
        {
            if (!double.IsNaN(Opacity))
                Target.Opacity = Opacity;
            if (!double.IsNaN(Scale))
                Target.Scale = Scale;
            if (!double.IsNaN(TranslateX))
                Target.TranslationX = TranslateX;
            if (!double.IsNaN(TranslateY))
                Target.TranslationY = TranslateY;
            if (!double.IsNaN(Rotation))
                Target.Rotation = Rotation;
            return Task.CompletedTask;
        }
    }
}
