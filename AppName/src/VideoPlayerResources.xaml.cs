/*
 * Code-behind pairing this resource dictionary with its XAML markup.
 */
using Xamarin.Forms;

namespace AppName
{
	public partial class VideoPlayerResources : ResourceDictionary
	{
		public VideoPlayerResources()
		{
			// Populates the dictionary from the XAML declarations.
			InitializeComponent();
		}
	}
}
