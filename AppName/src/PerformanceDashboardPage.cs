using AppName.Core;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// The performance dashboard shown in PerformanceDashboardNavigationPage: the period filter and
    /// the scorecards of the period picked.
    /// </summary>
    public class PerformanceDashboardPage : ContentPage
    {
        public PerformanceDashboardPage()
        {
            Title = "Performance dashboard";
            BindingContext = new PerformanceDashboardViewModel();
            var scorecards = new GridView { ColumnCount = 3, Padding = new Thickness(20, 0), ColumnSpacing = 10, RowSpacing = 10, ItemTemplate = new DataTemplate(typeof(PerformanceDashboardScorecardTemplate)) };
            scorecards.SetBinding(GridView.ItemsSourceProperty, nameof(PerformanceDashboardViewModel.Scorecards));
            Content = new StackLayout { Children = { new PerformanceDashboardFilterTemplate(), scorecards } };
        }
    }
}
