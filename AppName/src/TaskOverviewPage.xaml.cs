/*
 * Code-behind for a compiled XAML page that builds its UI and binds it to a new
 * TaskOverviewViewModel.
 */
using System.Runtime.CompilerServices;
using AppName.Core;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskOverviewPage : ContentPage
    {
        public TaskOverviewPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, which child elements inherit for their
            // bindings.
            this.BindingContext = new TaskOverviewViewModel();
        }
    }
}
