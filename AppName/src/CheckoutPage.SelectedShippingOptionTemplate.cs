/*
 * Builds the view for a selected shipping option in code: a two-column grid holding a checked
 * checkbox the user cannot toggle, and a label whose two spans bind to Option and Description.
 * LoadDataTemplate creates a new row on each call. It gets the bold span style from
 * FindStaticResource, which searches the parentValues elements first and the application's
 * resources after them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class CheckoutPage : ContentPage
    {
        private sealed partial class SelectedShippingOptionTemplate
        {
            internal object LoadDataTemplate()
            {
                var optionSpan = new Span();
                optionSpan.SetBinding(Span.TextProperty, "Option");
                // The style is looked up once, when the template loads, so later changes to
                // "SpanBoldStyle" do not reach this span; a missing key throws.
                optionSpan.Style = (Style)FindStaticResource("SpanBoldStyle");

                var descriptionSpan = new Span();
                // This is a dynamic resource, unlike the option span's style, so the span follows
                // later replacements of "DefaultSpanStyle".
                descriptionSpan.SetDynamicResource(Span.StyleProperty, "DefaultSpanStyle");
                descriptionSpan.SetBinding(Span.TextProperty, "Description", stringFormat: "  ({0:F0})");
                // A value set directly outranks style setters, so 14 wins over any font size in
                // the style.
                descriptionSpan.FontSize = 14;

                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FormattedText = new FormattedString
                    {
                        Spans =
                        {
                            optionSpan,
                            descriptionSpan
                        }
                    }
                };
                // The checkbox is given no column, so it stays in column 0, the Auto column sized
                // to its width; the label takes the remaining star width.
                Grid.SetColumn(label, 1);

                var row = new Grid
                {
                    ColumnSpacing = 10,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition
                        {
                            Width = GridLength.Auto
                        },
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        }
                    },
                    Children =
                    {
                        new Core.Checkbox
                        {
                            // The checkbox always shows as checked, and InputTransparent passes
                            // taps through it.
                            IsChecked = true,
                            HorizontalOptions = LayoutOptions.Start,
                            InputTransparent = true
                        },
                        label
                    }
                };
                return row;
            }

            private object FindStaticResource(string key)
            {
                if (parentValues != null)
                {
                    // The first parent whose own Resources hold the key wins, so earlier entries
                    // shadow later ones and the application dictionary.
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }

                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }

                // Reached when no parent and not the application defines the key, including when
                // Application.Current is null.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
