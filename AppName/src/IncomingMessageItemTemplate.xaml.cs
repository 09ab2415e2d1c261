/*
 * Xamarin.Forms content view whose constructor only loads its XAML layout.
 */
namespace AppName {
    using global::Xamarin.Forms;

    public partial class IncomingMessageItemTemplate : global::Xamarin.Forms.ContentView {
        public IncomingMessageItemTemplate() {
            // Without this call, the XAML-declared content is never built.
            InitializeComponent();
        }
    }
}
