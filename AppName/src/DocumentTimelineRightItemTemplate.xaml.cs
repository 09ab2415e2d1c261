/*
 * Code-behind for a XAML-defined ContentView whose constructor loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
	public partial class DocumentTimelineRightItemTemplate : ContentView
	{
		public DocumentTimelineRightItemTemplate()
		{
			// Named XAML elements are null until this call runs.
			InitializeComponent();
		}
	}
}
