/*
 * Code-behind for a ContentView whose layout comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.GalmeniaViews.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SamplesListItemTemplate_RecordingPage : ContentView
    {
        public SamplesListItemTemplate_RecordingPage()
        {
            // Builds the views declared in the paired XAML; without this call the view shows
            // nothing.
            InitializeComponent();
        }
    }
}
