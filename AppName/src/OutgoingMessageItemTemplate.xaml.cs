/*
 * Xamarin.Forms content view whose layout comes from its paired XAML.
 */
using Xamarin.Forms.Xaml;
namespace AppName
{
  public partial class OutgoingMessageItemTemplate : Xamarin.Forms.ContentView
  {
    /// <summary>
    /// Without InitializeComponent, the XAML-declared content is never built.
    /// </summary>
    public OutgoingMessageItemTemplate() => InitializeComponent();
  }
}
