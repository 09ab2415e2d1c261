/*
 * Builds the page's XAML-defined layout, then binds it to a newly created TaskBrowserViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppName.Core;
using FFImageLoading.Forms;

namespace AppName
{
    public partial class TaskBrowserPage : ContentPage
    {
        public TaskBrowserPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, never a shared one.
            this.BindingContext = new TaskBrowserViewModel();
        }
    }
}
