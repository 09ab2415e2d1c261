/*
 * Reusable content view whose layout comes entirely from XAML, loaded by InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName {
  public partial class EmployeeCardTemplate : ContentView {
    public EmployeeCardTemplate () {
      InitializeComponent ();
    }
  }
}
