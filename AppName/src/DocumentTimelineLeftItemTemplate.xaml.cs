/*
 * Xamarin.Forms ContentView code-behind whose layout comes entirely from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppName.Core;

namespace AppName
{
    public partial class DocumentTimelineLeftItemTemplate : ContentView
    {
        public DocumentTimelineLeftItemTemplate()
        {
            // Builds the child views declared in XAML; without it the view stays empty.
            InitializeComponent();
        }
    }
}
