/*
 * Builds the page from its XAML, then binds it to a view model given Close and MoveNext.
 */
using System;
using System.Threading.Tasks;

namespace AppName
{
    public partial class WalkthroughPage : WalkthroughBasePage
    {
        public WalkthroughPage()
        {
            InitializeComponent();

            BindingContext = new WalkthroughViewModel(Close, MoveNext);
        }
    }
}
