/*
 * Loads the page's XAML layout, then binds it to a view model.
 */
using Xamarin.Forms;

namespace AppName
{
    public partial class DocumentTimelinePage : ContentPage
    {
        public DocumentTimelinePage()
        {
            InitializeComponent();

            // Each page instance gets its own new view model.
            BindingContext = new DocumentTimelineViewModel();
        }
    }
}
