/*
 * Builds a checkout page in code, with product, shipping-option, total, address and payment cards
 * and a confirm button, all bound to a CheckoutViewModel. Every card starts at opacity 0. A
 * storyboard stored under "Anim" fades the cards in on Appearing, with durations staggered from
 * 100 to 600. Confirming pushes a ShippingDetailPage.
 */
using AppName.Core;
using System;
using System.Linq;
using Xamanimation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	public partial class CheckoutPage : ContentPage
	{
		CardView detail, options, total, address, payment;
		Repeater ShippingOptionsRepeater;
		Button confirm;

		public CheckoutPage(FlowProductData product = null, int quantity = 1)
		{
			InitializeComponent();
			// The view model is assigned after the controls and bindings exist. The product
			// defaults to null and the quantity to 1.
			BindingContext = new CheckoutViewModel(product, quantity);
		}

		async void OnConfirm(object sender, EventArgs e) => await Navigation.PushAsync(new ShippingDetailPage());

		private void InitializeComponent()
		{
			detail = new CardView();
			options = new CardView();
			ShippingOptionsRepeater = new Repeater();
			total = new CardView();
			address = new CardView();
			payment = new CardView();
			confirm = new Button();

			var storyBoard = new StoryBoard();
			storyBoard.Animations.Add(new FadeInAnimation { Target = detail, Duration = "100" });
			storyBoard.Animations.Add(new FadeInAnimation { Target = options, Duration = "200" });
			storyBoard.Animations.Add(new FadeInAnimation { Target = total, Duration = "300" });
			storyBoard.Animations.Add(new FadeInAnimation { Target = address, Duration = "400" });
			storyBoard.Animations.Add(new FadeInAnimation { Target = payment, Duration = "500" });
			storyBoard.Animations.Add(new FadeInAnimation { Target = confirm, Duration = "600" });

			Resources = new ResourceDictionary();
			Resources.Add("Anim", storyBoard);

			SetBinding(Page.TitleProperty, Translate("PageTitleCheckout"));

			var appearingTrigger = new EventTrigger { Event = "Appearing" };
			appearingTrigger.Actions.Add(new BeginAnimation { Animation = (AnimationBase)FindStaticResource("Anim") });
			Triggers.Add(appearingTrigger);

			var mainGrid = new Grid { RowSpacing = 0 };
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var navigationBar = new GrialNavigationBar();
			navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundColorProperty, true);
			navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundGradientProperty, true);
			mainGrid.Children.Add(navigationBar);

			var contentGrid = new Grid { RowSpacing = 0 };
			Grid.SetRowSpan(contentGrid, 2);
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(95) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var curvedMask = new CurvedMask();
			curvedMask.SetDynamicResource(CurvedMask.MaskColorProperty, "MainWrapperBackgroundColor");
			contentGrid.Children.Add(curvedMask);

			var background = new BoxView();
			Grid.SetRow(background, 1);
			background.SetDynamicResource(VisualElement.BackgroundColorProperty, "MainWrapperBackgroundColor");
			contentGrid.Children.Add(background);

			var scrollView = new ScrollView { Padding = new Thickness(0, 0, 0, 80) };
			Grid.SetRowSpan(scrollView, 2);

			var stack = new StackLayout
			{
				Style = (Style)FindStaticResource("ResponsiveLandscapeMarginStyle"),
				Padding = new Thickness(20),
				Spacing = 16
			};

			// Product
			detail.Opacity = 0;
			detail.Children.Add(new ProductPurchaseCardTemplate());
			stack.Children.Add(detail);

			// Shipping options
			options.Opacity = 0;
			ShippingOptionsRepeater.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");
			ShippingOptionsRepeater.Padding = new Thickness(18, 20);
			ShippingOptionsRepeater.SetValue(Repeater.ScrollPaddingProperty, new Thickness(0));
			ShippingOptionsRepeater.SetBinding(Repeater.ItemsSourceProperty, new Binding("ShippingOptions"));
			ShippingOptionsRepeater.SetValue(Repeater.ScrollBarVisibilityProperty, ScrollBarVisibility.Never);
			ShippingOptionsRepeater.SetValue(Repeater.SpacingProperty, 0d);
			ShippingOptionsRepeater.SetValue(Repeater.SelectionModeProperty, RepeaterSelectionMode.Single);
			ShippingOptionsRepeater.SetValue(Repeater.InitialSelectionProperty, RepeaterInitialSelection.First);
			ShippingOptionsRepeater.SetValue(Repeater.OrientationProperty, RepeaterOrientation.Vertical);
			ShippingOptionsRepeater.SetValue(Repeater.ItemSizeProperty, 36d);
			ShippingOptionsRepeater.SetBinding(Repeater.SelectedItemProperty, new Binding("OptionSelected", BindingMode.TwoWay));
			ShippingOptionsRepeater.SetValue(Repeater.ItemTemplateProperty,
				new DataTemplate(new ShippingOptionTemplateLoader { Root = this }.LoadDataTemplate));
			ShippingOptionsRepeater.SetValue(Repeater.SelectedItemTemplateProperty,
				new DataTemplate(new SelectedShippingOptionTemplateLoader { Root = this }.LoadDataTemplate));
			options.Children.Add(ShippingOptionsRepeater);
			stack.Children.Add(options);

			// Total
			total.Opacity = 0;
			total.SetValue(CardView.PaddingProperty, new Thickness(24));

			var totalCaption = new Label();
			totalCaption.SetBinding(Label.TextProperty, Translate("StringTotal"));
			totalCaption.SetDynamicResource(Label.TextColorProperty, "AccentColor");
			totalCaption.FontSize = 20;
			totalCaption.HorizontalOptions = LayoutOptions.Start;
			total.Children.Add(totalCaption);

			var totalValue = new Label { HorizontalOptions = LayoutOptions.End };
			totalValue.SetBinding(Label.TextProperty, new Binding("Total", stringFormat: "$ {0:0.##}"));
			totalValue.SetDynamicResource(Label.TextColorProperty, "AccentColor");
			totalValue.FontSize = 24;
			totalValue.Style = (Style)FindStaticResource("LabelBoldStyle");
			total.Children.Add(totalValue);
			stack.Children.Add(total);

			// Shipping address
			address.Opacity = 0;
			address.SetValue(CardView.PaddingProperty, new Thickness(24));
			address.SetValue(CardView.ColumnSpacingProperty, 12d);
			AddInfoCardDefinitions(address);

			var addressIcon = new Label { Text = "\uEA18", FontSize = 24 };
			Grid.SetRow(addressIcon, 0);
			Grid.SetColumn(addressIcon, 0);
			addressIcon.Style = (Style)FindStaticResource("FontIcon");
			addressIcon.VerticalOptions = LayoutOptions.Center;
			address.Children.Add(addressIcon);

			var addressTitle = new Label();
			Grid.SetRow(addressTitle, 0);
			Grid.SetColumn(addressTitle, 1);
			addressTitle.Style = (Style)FindStaticResource("LabelBoldStyle");
			addressTitle.SetBinding(Label.TextProperty, Translate("ShippingAddress"));
			addressTitle.VerticalOptions = LayoutOptions.Center;
			address.Children.Add(addressTitle);

			var addressEdit = new Button();
			Grid.SetRow(addressEdit, 0);
			Grid.SetColumn(addressEdit, 2);
			addressEdit.SetBinding(Button.TextProperty, Translate("StringEdit"));
			addressEdit.SetDynamicResource(Button.TextColorProperty, "ComplementColor");
			addressEdit.BackgroundColor = Color.Transparent;
			addressEdit.VerticalOptions = LayoutOptions.Center;
			addressEdit.Padding = new Thickness(0);
			address.Children.Add(addressEdit);

			var addressValue = new Label();
			Grid.SetRow(addressValue, 1);
			Grid.SetColumn(addressValue, 0);
			Grid.SetColumnSpan(addressValue, 2);
			addressValue.SetBinding(Label.TextProperty, new Binding("ShippingAddress"));
			address.Children.Add(addressValue);
			stack.Children.Add(address);

			// Payment method
			payment.Opacity = 0;
			payment.SetValue(CardView.PaddingProperty, new Thickness(24));
			payment.SetValue(CardView.ColumnSpacingProperty, 12d);
			AddInfoCardDefinitions(payment);

			var paymentIcon = new Label { Text = "\uE935", FontSize = 24 };
			Grid.SetRow(paymentIcon, 0);
			Grid.SetColumn(paymentIcon, 0);
			paymentIcon.Style = (Style)FindStaticResource("FontIcon");
			paymentIcon.VerticalOptions = LayoutOptions.Center;
			payment.Children.Add(paymentIcon);

			var paymentTitle = new Label();
			Grid.SetRow(paymentTitle, 0);
			Grid.SetColumn(paymentTitle, 1);
			paymentTitle.Style = (Style)FindStaticResource("LabelBoldStyle");
			paymentTitle.SetBinding(Label.TextProperty, Translate("PaymentMethod"));
			paymentTitle.VerticalOptions = LayoutOptions.Center;
			payment.Children.Add(paymentTitle);

			var paymentEdit = new Button { Text = "Edit" };
			Grid.SetRow(paymentEdit, 0);
			Grid.SetColumn(paymentEdit, 2);
			paymentEdit.SetDynamicResource(Button.TextColorProperty, "ComplementColor");
			paymentEdit.BackgroundColor = Color.Transparent;
			paymentEdit.VerticalOptions = LayoutOptions.Center;
			paymentEdit.Padding = new Thickness(0);
			payment.Children.Add(paymentEdit);

			var paymentValue = new Label();
			Grid.SetRow(paymentValue, 1);
			Grid.SetColumn(paymentValue, 0);
			Grid.SetColumnSpan(paymentValue, 2);
			paymentValue.SetBinding(Label.TextProperty, new Binding("PaymentMethod"));
			payment.Children.Add(paymentValue);
			stack.Children.Add(payment);

			scrollView.Content = stack;
			contentGrid.Children.Add(scrollView);
			mainGrid.Children.Add(contentGrid);

			// Bottom bar
			var bottomGrid = new Grid { Style = (Style)FindStaticResource("ResponsiveLandscapeMarginStyle") };
			Grid.SetRow(bottomGrid, 1);
			bottomGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "MainWrapperBackgroundColor");

			var gradientMask = new BoxView { VerticalOptions = LayoutOptions.Start };
			gradientMask.SetDynamicResource(VisualElement.StyleProperty, "ScrollViewBottomGradientMaskStyle");
			bottomGrid.Children.Add(gradientMask);

			confirm.Opacity = 0;
			confirm.Margin = new Thickness(20, 0, 20, 20);
			confirm.SetBinding(Button.TextProperty, Translate("ConfirmOrder"));
			confirm.Style = (Style)FindStaticResource("PrimaryActionButtonStyle");
			confirm.Clicked += OnConfirm;
			bottomGrid.Children.Add(confirm);
			mainGrid.Children.Add(bottomGrid);

			Content = mainGrid;
		}

		sealed class ShippingOptionTemplateLoader
		{
			public CheckoutPage Root { get; set; }

			public object LoadDataTemplate() => Root.CreateShippingOptionTemplate().CreateContent();
		}

		sealed class SelectedShippingOptionTemplateLoader
		{
			public CheckoutPage Root { get; set; }

			public object LoadDataTemplate() => new SelectedShippingOptionTemplate { parentValues = new object[] { Root } }.LoadDataTemplate();
		}

		private sealed partial class SelectedShippingOptionTemplate
		{
			internal object[] parentValues;
		}

		private static void AddInfoCardDefinitions(CardView card)
		{
			card.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			card.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			// Columns hold the icon (auto), the title (remaining width) and the edit button (fixed
			// 70).
			card.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
			card.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
			card.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		}

		private static BindingBase Translate(string key)
		{
			return ((IMarkupExtension<Binding>)new TranslateExtension { Key = key }).ProvideValue(null);
		}

		/// <summary>
		/// Looks in the page's resources first, then the application's, and returns null when
		/// neither has the key.
		/// </summary>
		private object FindStaticResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
			{
				return value;
			}
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}
	}
}
