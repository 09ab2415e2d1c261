/*
 * Builds a list-cell template that shows each item's Progress value as a horizontal progress bar;
 * the page's appearing handler adds nothing beyond the base behaviour.
 */
using System;
using FFImageLoading;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShippingDetailPage : ContentPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        DataTemplate CreateProgressCellTemplate()
        {
            // The factory runs once per created cell, so each cell gets its own ProgressBar.
            return new DataTemplate(() =>
            {
                var progressBar = new ProgressBar
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Fill
                };
                // Resolved against each cell's BindingContext, so the bound item must expose
                // Progress on a 0 to 1 scale.
                progressBar.SetBinding(ProgressBar.ProgressProperty, "Progress");
                return progressBar;

            });
        }

    }

}
