/*
 * Reusable view code-behind that only loads its compiled XAML layout and sets no binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoviesSectionTemplate : ContentView
    {
        public MoviesSectionTemplate()
        {
            InitializeComponent();
        }
    }
}
