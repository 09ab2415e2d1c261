/*
 * Code-behind for a content page that only loads its markup, which is parsed at runtime because
 * XAML compilation is skipped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class ExceptionPage : ContentPage
    {
        public ExceptionPage()
        {
            InitializeComponent();
        }
    }
}
