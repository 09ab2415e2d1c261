/*
 * Builds the Xamarin.Forms item template for shipping options, where each item shows as a
 * two-column grid with an unchecked checkbox beside a label joining the item's bound Option and
 * Description text.
 */
namespace AppName {
    
    
    public partial class CheckoutPage {
        
        private global::Xamarin.Forms.DataTemplate CreateShippingOptionTemplate() {
            // The factory runs once per displayed item, so each item gets its own controls, bound
            // to that item.
            return new global::Xamarin.Forms.DataTemplate(() => {
                var grid = new global::Xamarin.Forms.Grid();
                grid.ColumnSpacing = 10D;
                // An auto-width column fits the checkbox, and the star column gives the label the
                // remaining width.
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) });
                
                var checkbox = new global::AppName.Core.Checkbox();
                checkbox.SetValue(global::AppName.Core.Checkbox.IsCheckedProperty, false);
                checkbox.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                // Taps pass through the checkbox, so it never toggles itself.
                checkbox.InputTransparent = true;
                grid.Children.Add(checkbox);
                
                var optionSpan = new global::Xamarin.Forms.Span();
                optionSpan.SetBinding(global::Xamarin.Forms.Span.TextProperty, new global::Xamarin.Forms.Binding("Option"));
                optionSpan.SetDynamicResource(global::Xamarin.Forms.Span.StyleProperty, "SpanBoldStyle");
                
                var descriptionSpan = new global::Xamarin.Forms.Span();
                descriptionSpan.SetDynamicResource(global::Xamarin.Forms.Span.StyleProperty, "DefaultSpanStyle");
                // A numeric Description of 12.34 shows as "  (12)", with two leading spaces and no
                // decimals.
                descriptionSpan.SetBinding(global::Xamarin.Forms.Span.TextProperty, new global::Xamarin.Forms.Binding("Description", stringFormat: "  ({0:F0})"));
                // This local font size overrides any font size from the dynamic style.
                descriptionSpan.FontSize = 14D;
                
                var formattedText = new global::Xamarin.Forms.FormattedString();
                formattedText.Spans.Add(optionSpan);
                formattedText.Spans.Add(descriptionSpan);
                
                var label = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Grid.SetColumn(label, 1);
                label.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                label.FormattedText = formattedText;
                grid.Children.Add(label);
                
                return grid;
            });
        }
    }
}
