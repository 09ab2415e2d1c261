/*
 * Builds a label in code, gives it a right margin, and binds its text and font size through markup
 * extensions; LoadDataTemplate creates the label and its name scope, and ProvideBinding turns each
 * extension into a binding aimed at that label.
 */
using System;
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace AppName
{
    public partial class FeaturedMovieItemTemplate : ContentView
    {
        static object LoadDataTemplate(object[] parentValues)
        {
            var label = new Label();
            var nameScope = new NameScope();
            NameScope.SetNameScope(label, nameScope);
            label.Margin = new Thickness(0, 0, 6, 0);

            // A dynamic resource lets the color follow later changes to that resource.
            label.SetDynamicResource(Label.TextColorProperty, "OverImageTextColor");

            var textBinding = ProvideBinding(
                new TranslateExtension { Key = "StringColon" },
                label, Label.TextProperty, parentValues, nameScope);
            label.SetBinding(Label.TextProperty, textBinding);

            // Phones in either orientation get 12, tablets 18, anything else 10.
            var fontSizeBinding = ProvideBinding(
                new OnOrientationDouble
                {
                    Default = 10,
                    PortraitPhone = 12,
                    LandscapePhone = 12,
                    PortraitTablet = 18,
                    LandscapeTablet = 18
                },
                label, Label.FontSizeProperty, parentValues, nameScope);
            label.SetBinding(Label.FontSizeProperty, fontSizeBinding);

            return label;
        }

        static Binding ProvideBinding(IMarkupExtension<Binding> extension, Label target, BindableProperty property, object[] parentValues, INameScope nameScope)
        {
            // With two parent values this array holds three entries: the label at index 0, then
            // the parents at 1 and 2.
            var objectAndParents = new object[parentValues.Length + 1];
            objectAndParents[0] = target;
            Array.Copy(parentValues, 0, objectAndParents, 1, parentValues.Length);

            var valueTarget = new SimpleValueTargetProvider(objectAndParents, property, nameScope);
            var serviceProvider = new XamlServiceProvider();
            // The same provider serves both services, so the extension can find its target and
            // resolve names through the scope.
            serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
            serviceProvider.Add(typeof(IReferenceProvider), valueTarget);

            return extension.ProvideValue(serviceProvider);
        }
    }
}
