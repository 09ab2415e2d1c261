/*
 * A content view that only loads its layout from paired XAML.
 */
namespace AppName {
    using Xamarin.Forms;
    
    
    public partial class ArticleColumnsHeaderItemTemplate : global::Xamarin.Forms.ContentView {
        
        public ArticleColumnsHeaderItemTemplate() {
            // Skipping this leaves the view with no XAML-declared content.
            this.InitializeComponent();
        }
    }
}
