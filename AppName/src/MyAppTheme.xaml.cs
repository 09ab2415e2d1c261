using AppName.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    /// <summary>
    ///     This is the placeholder theme for this project that is to be replaced when you actually get
    ///     a custom design. The best thing to do is to replace this XAML with XAML that you obtain from the Design team in your Company, or
    ///     at least to change the values of the Keys and Components that you are already using from this ResourceDictionary, in order for
    ///     your UserInterface to look completely different and new not just in appaearence but internally, in terms of Custom Components and such.
    /// </summary>
    public partial class MyAppTheme : ResourceDictionary
    {
        public MyAppTheme()
        {
            // Fills this dictionary from the paired XAML; without this call every key stays
            // missing and StaticResource lookups for them fail at runtime.
            InitializeComponent();
        }
    }
}
