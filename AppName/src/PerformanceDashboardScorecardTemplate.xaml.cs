/*
 * Constructs a Xamarin.Forms content view whose controls are built by InitializeComponent from its
 * XAML.
 */
#pragma warning disable

namespace AppName
{
	public partial class PerformanceDashboardScorecardTemplate : global::Xamarin.Forms.ContentView
	{
		public PerformanceDashboardScorecardTemplate()
		{
			InitializeComponent();
		}
	}
}
