using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName {
    [XamlFilePath("Controls\\Popups\\Resources\\DialogsResources.xaml")]
    public partial class DialogsResources : ResourceDictionary {
        /// <summary>
        /// Auto generated
        /// </summary>
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                var resourceLoader = new Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                    AssemblyName = typeof(DialogsResources).GetTypeInfo().Assembly.GetName(),
                    ResourcePath = "Controls/Popups/Resources/DialogsResources.xaml",
                    Instance = (Xamarin.Forms.ResourceDictionary)this,
                };
                if (Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(resourceLoader)) {
                    __InitComponentRuntime();
                    return;
                }
            }
            if (Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(GetType()) != null) {
                __InitComponentRuntime();
                return;
            }

            Add("DialogsCloseWhenBackgroundIsClicked", false);
            Add("DialogsIconsSize", 22.0);
            Add("CustomActionSheetPositioning", LayoutOptions.End);
            Add("CustomActionSheetFontSize", 16.0);
            Add("DialogsVerticalPositioning", LayoutOptions.Center);
            Add("DialogsIsSeparatorVisible", true);
            Add("DialogsTitleFontSize", 16.0);
            Add("DialogsBodyFontSize", 16.0);
            Add("NotificationsVerticalPositioning", LayoutOptions.Start);
            Add("NotificationsFontSize", 14.0);
            Add("NotificationsIconSize", 40.0);
            Add("NotificationsPadding", new Thickness(20));

            var customActionSheetStyle = new Style(typeof(VisualElement));
            customActionSheetStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("CustomActionSheetBackgroundColor") });
            customActionSheetStyle.Setters.Add(new Setter { Property = AppName.Core.Effects.BackgroundGradientProperty, Value = new Xamarin.Forms.Internals.DynamicResource("CustomActionSheetGradient") });
            Add("CustomActionSheetStyle", customActionSheetStyle);

            var customActionSheetListViewStyle = new Style(typeof(ListView));
            customActionSheetListViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            customActionSheetListViewStyle.Setters.Add(new Setter { Property = ListView.SeparatorVisibilityProperty, Value = SeparatorVisibility.None });
            customActionSheetListViewStyle.Setters.Add(new Setter { Property = ListView.RowHeightProperty, Value = 55 });
            Add("CustomActionSheetListViewStyle", customActionSheetListViewStyle);

            var customActionSheetTitleStyle = new Style(typeof(Label));
            customActionSheetTitleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("CustomActionSheetTextColor") });
            customActionSheetTitleStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            customActionSheetTitleStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = GetStaticResource("CustomActionSheetFontSize") });
            customActionSheetTitleStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation });
            customActionSheetTitleStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("AppBoldFontFamily") });
            customActionSheetTitleStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            Add("CustomActionSheetTitleStyle", customActionSheetTitleStyle);

            var customActionSheetLabelStyle = new Style(typeof(Label)) { BasedOn = (Style)GetStaticResource("LabelBoldStyle") };
            customActionSheetLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("CustomActionSheetTextColor") });
            customActionSheetLabelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            customActionSheetLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = GetStaticResource("CustomActionSheetFontSize") });
            customActionSheetLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            customActionSheetLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            customActionSheetLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            customActionSheetLabelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation });
            Add("CustomActionSheetLabelStyle", customActionSheetLabelStyle);

            var customActionSheetIconStyle = new Style(typeof(Label)) { BasedOn = (Style)GetStaticResource("FontIcon") };
            customActionSheetIconStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = GetStaticResource("CustomActionSheetFontSize") });
            customActionSheetIconStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("CustomActionSheetTextColor") });
            Add("CustomActionSheetIconStyle", customActionSheetIconStyle);

            var dialogPrimaryActionButtonStyle = CreateDialogButtonStyle("PrimaryActionButtonStyle");
            dialogPrimaryActionButtonStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DialogsButtonMargin") });
            Add("DialogPrimaryActionButtonStyle", dialogPrimaryActionButtonStyle);

            Add("DialogSecondaryActionButtonStyle", CreateDialogButtonStyle("SecondaryActionButtonStyle"));
            Add("DialogSaveButtonStyle", CreateDialogButtonStyle("SaveButtonStyle"));
            Add("DialogDeleteButtonStyle", CreateDialogButtonStyle("DeleteButtonStyle"));
            Add("DialogOutlineInverseButtonStyle", CreateDialogButtonStyle("OutlineInverseButtonStyle"));
            Add("DialogOutlineButtonStyle", CreateDialogButtonStyle("OutlineButtonStyle"));
            Add("DialogPrimaryActionOutlineButtonStyle", CreateDialogButtonStyle("PrimaryActionOutlineButtonStyle"));
            Add("DialogSecondaryActionOutlineButtonStyle", CreateDialogButtonStyle("SecondaryActionOutlineButtonStyle"));
            Add("DialogSaveOutlineButtonStyle", CreateDialogButtonStyle("SaveOutlineButtonStyle"));
            Add("DialogDeleteOutlineButtonStyle", CreateDialogButtonStyle("DeleteOutlineButtonStyle"));
        }

        private void __InitComponentRuntime() => Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DialogsResources));

        private Style CreateDialogButtonStyle(string basedOnKey) {
            var style = new Style(typeof(Button)) { BasedOn = (Style)GetStaticResource(basedOnKey) };
            style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DialogsButtonHeightRequest") });
            style.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DialogsButtonCornerRadius") });
            style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DialogsButtonWidthRequest") });
            return style;
        }

        private object GetStaticResource(string key) {
            if (TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
