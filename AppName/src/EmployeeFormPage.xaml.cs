/*
 * Code-behind for a Xamarin.Forms page that only builds its markup-defined view.
 */
using Xamarin.Forms;

namespace AppName {
    public partial class EmployeeFormPage : ContentPage {
        public EmployeeFormPage() {
            // Creates the page's controls; they exist only after this call.
            InitializeComponent();
        }
    }
}
