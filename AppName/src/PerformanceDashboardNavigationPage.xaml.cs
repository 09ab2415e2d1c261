/*
 * Navigation page whose layout loads from XAML, starting empty or on a given root page; its close
 * handler dismisses the topmost modal page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName.Core;

namespace AppName {
  [XamlFilePath ("Views\\TasksFlow\\PerformanceDashboardNavigationPage.xaml")]
  public partial class PerformanceDashboardNavigationPage : NavigationPage {
    public PerformanceDashboardNavigationPage () {
      InitializeComponent ();
    }

    public PerformanceDashboardNavigationPage (Page root) : base (root) {
      InitializeComponent ();
    }

    private void OnClose (object sender, System.EventArgs e) {
      // The pop is not awaited, so the handler returns before the page closes.
      Navigation.PopModalAsync ();
    }
  }
}
