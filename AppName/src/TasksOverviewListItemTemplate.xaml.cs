/*
 * Code-behind for a XAML-defined ContentView; its constructor just loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class TasksOverviewListItemTemplate : ContentView
    {
        public TasksOverviewListItemTemplate()
        {
            InitializeComponent();
        }
    }
}
