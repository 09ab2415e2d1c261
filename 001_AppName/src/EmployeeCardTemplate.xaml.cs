using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName {
  [XamlFilePath ("Views\\TasksFlow\\Templates\\EmployeeCardTemplate.xaml")]
  public partial class EmployeeCardTemplate : ContentView {
    /// <summary>
    /// Expects a binding context exposing Avatar, Status, Name and Team.
    /// </summary>
    public EmployeeCardTemplate () {
      InitializeComponent ();
    }
  }
}
