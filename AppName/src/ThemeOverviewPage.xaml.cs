using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class ThemeOverviewPage : ContentPage
    {
		public ThemeOverviewPage ()
		{
			__InitComponentRuntime ();
			BindableLayout.SetItemTemplate (this.FindByName<StackLayout> ("UncheckedItems"), new DataTemplate (CreateUncheckedItemTemplate));
			BindableLayout.SetItemTemplate (this.FindByName<StackLayout> ("CheckedItems"), new DataTemplate (CreateCheckedItemTemplate));
		}

		void __InitComponentRuntime ()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::AppName.ThemeOverviewPage));
			CalendarPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker> ((global::Xamarin.Forms.Element)this, "CalendarPicker");
		}

		//dataTemplate
		private object CreateUncheckedItemTemplate ()
		{
			var label = new Label { Margin = new Thickness (8, 0) };
			label.SetBinding (Label.TextProperty, ".");

			var checkbox = new Checkbox {
				IsChecked = false
			};
			checkbox.Content = label;
			return checkbox;
		}

		//dataTemplate
		private object CreateCheckedItemTemplate ()
		{
			var label = new Label { Margin = new Thickness (8, 0) };
			label.SetBinding (Label.TextProperty, ".");

			var checkbox = new Checkbox {
				IsChecked = true,
				InputTransparent = true
			};
			checkbox.Content = label;
			return checkbox;
		}
    }
}
