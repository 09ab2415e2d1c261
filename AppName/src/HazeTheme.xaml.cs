/*
 * Resource dictionary whose entries come from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppName.Core;

namespace AppName
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class HazeTheme : ResourceDictionary
	{
		public HazeTheme ()
		{
			// Loads the XAML-declared resources into this dictionary.
			InitializeComponent ();
		}
	}
}
