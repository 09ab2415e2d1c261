/*
 * Loads its layout from compiled XAML and lets a close event pop the topmost modal page from this
 * page's navigation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoviesNavigationPage : NavigationPage
    {
        public MoviesNavigationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor makes root the first page on the stack before the XAML content
        /// loads.
        /// </summary>
        public MoviesNavigationPage(Page root) : base(root)
        {
            InitializeComponent();
        }

        void OnClose(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the modal page is
            // dismissed.
            Navigation.PopModalAsync();
        }
    }
}
