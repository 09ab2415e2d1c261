/*
 * Builds a XAML-compiled page whose bindings resolve against a FeaturedMoviesViewModel, either one
 * passed in or a new one.
 */
using GalaSoft.MvvmLight.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName.Core;

using FFImageLoading.Forms;

using CarouselView.FormsPlugin.Abstractions;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace AppName
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeaturedMoviesPage : ContentPage
    {
        /// <summary>
        /// Chains with null, so both constructors share one setup path and end with a fresh view
        /// model.
        /// </summary>
        public FeaturedMoviesPage()
            : this(null)
        { }

        public FeaturedMoviesPage(FeaturedMoviesViewModel context)
        {
            InitializeComponent();

            // Set after InitializeComponent, so the XAML-built controls inherit this context; a
            // null argument is replaced by a new view model.
            this.BindingContext = context ??= new FeaturedMoviesViewModel();
        }
    }
}
