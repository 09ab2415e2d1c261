/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled ahead of time.
 */
using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrganizationFormPage : ContentPage
    {
        public OrganizationFormPage()
        {
            // Loads the page's XAML content; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
