/*
 * View models for the dashboard and task pages. Most take their property values from the page's
 * sample data through SampleFill.Into, which populates the object from the JSON named by the XAML
 * file name; the NavigationViewModel base does the same in its constructor.
 * PerformanceDashboardViewModel then picks its first period and exposes the scorecards of
 * whichever period is selected.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace AppName
{
    /// <summary>
    /// Only the data file differs from the base; the items come from the base constructor's fill.
    /// </summary>
    public class DashboardCardsViewModel : NavigationViewModel
    {
        public DashboardCardsViewModel() : base("DashboardCardsPage.xaml") { }
    }

    // Tiles whose IsNotification is set show as app notifications, the others as dashboard tiles.
    public class DashboardMultipleTilesViewModel : NavigationViewModel
    {
        public DashboardMultipleTilesViewModel() : base("DashboardMultipleTilesPage.xaml") { }
    }

    /// <summary>
    /// Today's agenda: workspaces and projects with their task counts and recent activity.
    /// </summary>
    public class TaskBrowserViewModel
    {
        public TaskBrowserViewModel() => SampleFill.Into(this, "TaskBrowserPage.xaml");

        /// <summary>
        /// Computed from today's date in the current culture's long date pattern, not taken from
        /// sample data.
        /// </summary>
        public string Date => DateTime.Today.ToString("D");
        /// <summary>
        /// Left null if the sample data has no matching key, since the fill only sets what the JSON
        /// names.
        /// </summary>
        public List<TaskGroup> Workspaces { get; set; }
        public List<TaskGroup> Projects { get; set; }
    }

    public class TaskGroup
    {
        public string Name { get; set; }
        public int Completed { get; set; }
        public string RemainingTasks { get; set; }
        public List<double> Activity { get; set; }
    }

    public class TaskOverviewViewModel
    {
        public TaskOverviewViewModel() => SampleFill.Into(this, "TaskOverviewPage.xaml");

        public string Period { get; set; }
        public TaskSummary Urgent { get; set; }
        public TaskSummary Maintenance { get; set; }
        public TaskSummary Closed { get; set; }
        public List<TaskPerson> People { get; set; }
    }

    public class TaskSummary
    {
        public string Title { get; set; }
        public int Total { get; set; }
        public List<double> Evolution { get; set; }
    }

    public class TaskPerson
    {
        public string Avatar { get; set; }
        public string Name { get; set; }
        public string Division { get; set; }
        public List<double> Evolution { get; set; }
        public double Change { get; set; }
    }

    /// <summary>
    /// The scorecards of the period picked in the filter.
    /// </summary>
    public class PerformanceDashboardViewModel : ObservableObject
    {
        string selectedPeriod;

        public PerformanceDashboardViewModel()
        {
            SampleFill.Into(this, "PerformanceDashboardPage.xaml");
            // Must follow the fill, since Periods comes from it; it throws if the data gives no
            // periods or an empty list.
            SelectedPeriod = Periods[0];
        }

        public List<string> Periods { get; set; }
        public Dictionary<string, List<Scorecard>> ScorecardsByPeriod { get; set; }

        public string SelectedPeriod
        {
            get => selectedPeriod;
            set
            {
                // Set returns true only when the value actually changes, so Scorecards is
                // announced only then, letting a bound list refresh from the derived property.
                if (Set(ref selectedPeriod, value))
                    RaisePropertyChanged(nameof(Scorecards));
            }
        }

        /// <summary>
        /// Derived on each read; it throws KeyNotFoundException when the selected period is not a
        /// key of ScorecardsByPeriod.
        /// </summary>
        public List<Scorecard> Scorecards => ScorecardsByPeriod[SelectedPeriod];
    }

    public class Scorecard
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public double ValueDifference { get; set; }
    }
}
