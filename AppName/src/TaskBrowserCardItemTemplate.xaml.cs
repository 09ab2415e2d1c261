/*
 * Code-behind for a XAML-defined card view, whose constructor only loads that layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppName.Core;


namespace AppName
{ 
	public partial class TaskBrowserCardItemTemplate : ContentView
	{ 
		
		public TaskBrowserCardItemTemplate()
		{ 
			InitializeComponent();
		}
	}
}
