using Xamarin.Forms;

namespace AppName.GalmeniaViews
{
    /// <summary>
    /// The web view of the class pages; its platform renderer allows scripts, media and the camera.
    /// </summary>
    public class CustomeWebView : WebView
    {
    }
}
