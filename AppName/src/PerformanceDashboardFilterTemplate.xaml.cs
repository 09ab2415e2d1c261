/*
 * A Xamarin.Forms view whose content is declared in its paired, build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PerformanceDashboardFilterTemplate : ContentView
    {
        public PerformanceDashboardFilterTemplate()
        {
            // Builds the XAML-declared elements, which stay unset until this call runs.
            InitializeComponent();
        }
    }
}
