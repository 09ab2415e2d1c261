/*
 * Code-behind for a XAML-defined theme; the constructor loads its markup.
 */
using Xamarin.Forms;

using AppName.Core;

namespace AppName
{
	public partial class BlackboardTheme
	{
		public BlackboardTheme ()
		{
			// Populates the members declared in the XAML markup.
			InitializeComponent ();
		}
	}
}
