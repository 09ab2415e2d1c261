/*
 * Code-behind for a XAML resource dictionary whose constructor loads the markup's resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    public partial class DialogsResources : ResourceDictionary
    {
        public DialogsResources()
        {
            InitializeComponent();
        }
    }
}
