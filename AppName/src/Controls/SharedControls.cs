/*
 * Provides small reusable views: a circular cached image with a border, a carousel that exposes
 * its current and next items, a rounded tag, a badge and a star rating. The tag and the badge each
 * build a Label in their constructor and bind it to their own bindable properties, with the view
 * itself as the binding source, so the inherited BindingContext does not feed those labels. The
 * rating instead rewrites its label's text whenever Value or Max changes. The carousel recomputes
 * its exposed items whenever its position or its source changes.
 */
using System;
using System.Collections;
using System.Linq;
using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// A cached image clipped to a circle, with a border of BorderColor and BorderSize.
    /// </summary>
    public class CircleCachedImage : CachedImage
    {
        /// <summary>
        /// The border properties are only declared and stored here; nothing in this class draws a
        /// border or clips the image.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleCachedImage), Color.Default);

        public static readonly BindableProperty BorderSizeProperty =
            BindableProperty.Create(nameof(BorderSize), typeof(double), typeof(CircleCachedImage), 0d);

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public double BorderSize
        {
            get => (double)GetValue(BorderSizeProperty);
            set => SetValue(BorderSizeProperty, value);
        }
    }

    /// <summary>
    /// A carousel that also tells its current item, the one after it and how far the scroll has gone towards it.
    /// </summary>
    public class ExtendedCarouselViewControl : CarouselViewControl
    {
        public static readonly BindableProperty CurrentItemProperty =
            BindableProperty.Create(nameof(CurrentItem), typeof(object), typeof(ExtendedCarouselViewControl));

        public static readonly BindableProperty NextItemProperty =
            BindableProperty.Create(nameof(NextItem), typeof(object), typeof(ExtendedCarouselViewControl));

        public static readonly BindableProperty ScrollProgressProperty =
            BindableProperty.Create(nameof(ScrollProgress), typeof(double), typeof(ExtendedCarouselViewControl), 0d);

        /// <summary>
        /// The setter is private, so only the recomputation in OnPropertyChanged changes this
        /// value; bindings can still read it.
        /// </summary>
        public object CurrentItem
        {
            get => GetValue(CurrentItemProperty);
            private set => SetValue(CurrentItemProperty, value);
        }

        public object NextItem
        {
            get => GetValue(NextItemProperty);
            private set => SetValue(NextItemProperty, value);
        }

        /// <summary>
        /// Unlike the two item properties, this one has a public setter; this class only ever
        /// resets it to 0.
        /// </summary>
        public double ScrollProgress
        {
            get => (double)GetValue(ScrollProgressProperty);
            set => SetValue(ScrollProgressProperty, value);
        }

        /// <summary>
        /// The override runs for every property change on the control, but only a change of
        /// Position or ItemsSource leads to a recomputation.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == PositionProperty.PropertyName || propertyName == ItemsSourceProperty.PropertyName)
            {
                // The whole source is copied into a list on each such change, so the cost grows
                // with the item count. A null source leaves both CurrentItem and NextItem null.
                var items = ItemsSource?.Cast<object>().ToList();
                // ElementAtOrDefault returns null for an out-of-range index. For example, Position
                // 5 with 3 items gives null rather than an exception.
                CurrentItem = items?.ElementAtOrDefault(Position);
                // The last item has no successor, so NextItem falls back to CurrentItem: with 3
                // items at Position 2, both are items[2]. A null element at Position + 1 also
                // falls back in the same way.
                NextItem = items?.ElementAtOrDefault(Position + 1) ?? CurrentItem;
                // A new position or a new source starts the scroll progress over from 0.
                ScrollProgress = 0;
            }
        }
    }

    /// <summary>
    /// A small rounded label.
    /// </summary>
    public class Tag : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(Tag));

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Tag), Color.Default);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Tag), 12d);

        public static readonly BindableProperty IconFontSizeProperty =
            BindableProperty.Create(nameof(IconFontSize), typeof(double), typeof(Tag), 12d);

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(Tag), 0d);

        /// <summary>
        /// Using source: this ties the label to the tag's own properties, whatever BindingContext
        /// the tag inherits.
        /// </summary>
        public Tag()
        {
            var label = new Label { VerticalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            label.SetBinding(Label.FontSizeProperty, new Binding(nameof(FontSize), source: this));
            Content = label;
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        /// <summary>
        /// The converter lets XAML give FontSize as a named size such as "Small", as well as a
        /// number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public double IconFontSize { get => (double)GetValue(IconFontSizeProperty); set => SetValue(IconFontSizeProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    /// <summary>
    /// A count or short text in a coloured circle.
    /// </summary>
    public class Badge : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(Badge));

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Badge), Color.Default);

        public Badge()
        {
            var label = new Label { HorizontalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            // This binds the visibility of the inner label, not of the badge itself, to Text
            // through the converter.
            label.SetBinding(IsVisibleProperty, new Binding(nameof(Text), source: this, converter: new AppName.Core.IsNotEmptyStringConverter()));
            Content = label;
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
    }

    /// <summary>
    /// Value out of Max shown as stars.
    /// </summary>
    public class Rating : ContentView
    {
        /// <summary>
        /// The propertyChanged callback redraws the stars on every change to Value or Max. Setting
        /// either property to its current value raises no callback.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(double), typeof(Rating), 0d, propertyChanged: (b, o, n) => ((Rating)b).Show());

        public static readonly BindableProperty MaxProperty =
            BindableProperty.Create(nameof(Max), typeof(double), typeof(Rating), 5d, propertyChanged: (b, o, n) => ((Rating)b).Show());

        /// <summary>
        /// One label is created with the view and reused; each redraw only replaces its text.
        /// </summary>
        readonly Label stars = new Label();

        public Rating()
        {
            Content = stars;
            // The defaults raise no propertyChanged callback, so the stars are drawn here once:
            // Max 5 and Value 0 give five empty stars.
            Show();
        }

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Max { get => (double)GetValue(MaxProperty); set => SetValue(MaxProperty, value); }

        void Show()
        {
            // Max is rounded to a whole star count, and a negative Max gives no stars at all.
            // Math.Round rounds halves to even, so 2.5 becomes 2.
            var max = (int)Math.Max(0, Math.Round(Max));
            // Value is rounded the same way and then clamped to between 0 and max. For example,
            // Value 3.5 with Max 5 gives 4 full stars and 1 empty one ("★★★★☆"), while Value 7
            // fills all 5.
            var full = (int)Math.Min(max, Math.Max(0, Math.Round(Value)));
            stars.Text = new string('★', full) + new string('☆', max - full);
        }
    }
}
