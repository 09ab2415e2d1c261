/*
 * Builds the page's content from its XAML at run time and defines two loaders that produce
 * list-cell templates. The Id loader builds a two-column grid in code: two status icons share the
 * first column, each shown or hidden by its own converter applied to the bound Progress value,
 * while the bound Id fills the second column. Resources are looked up in the parents first, then
 * the page, then the application. The Progress loader hands off to a template that the page itself
 * creates.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace AppName
{
	public partial class ShippingDetailPage : global::Xamarin.Forms.ContentPage
	{
		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::AppName.ShippingDetailPage));
		}

		private sealed class IdCellTemplateLoader
		{
			internal object[] parentValues;
			internal ShippingDetailPage root;
			public IdCellTemplateLoader()
			{
			}

			internal object LoadDataTemplate()
			{
				var grid = new Grid
				{
					ColumnSpacing = 10d,
					RowSpacing = 0d
				};
				// Sets row and column 0 on the template's own root grid, which matters only if it
				// ends up inside another Grid.
				Grid.SetRow(grid, 0);
				Grid.SetColumn(grid, 0);
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				// Both icons sit in row 0, column 0 of the grid and overlap, so which one shows
				// depends entirely on the two converters.
				var incompleteIcon = new Label
				{
					FontSize = 24d,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					Text = "\uEA18"
				};
				incompleteIcon.FontFamily = (string)FindResource("IconsFontFamily");
				incompleteIcon.TextColor = Color.FromRgb(74, 144, 226);
				incompleteIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("Progress", converter: (IValueConverter)FindResource("IncompleteConverter")));
				grid.Children.Add(incompleteIcon);

				var completeIcon = new Label
				{
					FontSize = 24d,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					Text = "\uE938"
				};
				completeIcon.FontFamily = (string)FindResource("IconsFontFamily");
				completeIcon.TextColor = Color.FromRgb(126, 211, 33);
				completeIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("Progress", converter: (IValueConverter)FindResource("CompleteConverter")));
				grid.Children.Add(completeIcon);

				var idLabel = new Label();
				Grid.SetColumn(idLabel, 1);
				idLabel.Style = (Style)FindResource("LabelBoldStyle");
				idLabel.SetBinding(Label.TextProperty, new Binding("Id"));
				idLabel.VerticalOptions = LayoutOptions.Center;
				grid.Children.Add(idLabel);

				return grid;
			}

			/// <summary>
			/// Searches each parent's resources in array order, then the root page, then
			/// Application.Current, and the first match wins; a key found nowhere throws
			/// KeyNotFoundException instead of returning null.
			/// </summary>
			private object FindResource(string key)
			{
				object value;
				if (parentValues != null)
				{
					foreach (var parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out value))
							return value;
					}
				}
				if (root?.Resources != null && root.Resources.TryGetValue(key, out value))
					return value;
				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
					return value;
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}

		private sealed partial class ProgressCellTemplateLoader
		{
			internal object[] parentValues;
			internal ShippingDetailPage root;
			public ProgressCellTemplateLoader()
			{
			}

			/// <summary>
			/// Requires root to be set before the call, and creates new content from the page's
			/// template on each call.
			/// </summary>
			internal object LoadDataTemplate() => root.CreateProgressCellTemplate().CreateContent();
		}
	}
}
