/*
 * Builds, in code, a list cell for an article comment: a view cell with "more" and "delete"
 * context actions whose labels come from translation bindings, holding a comment template padded
 * for the iOS safe area on left and right. The binding helper runs the translate markup extension
 * outside XAML by handing it a hand-built service provider that names the target menu item, its
 * parent cell and the Text property.
 */
namespace AppName
{
    using AppName.Core;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Xamarin.Forms.Xaml.Internals;

    public partial class ArticleDetailPage : ContentPage
    {
        private ViewCell CreateCommentCell ()
        {
            var cell = new ViewCell ();

            var moreItem = new MenuItem ();
            moreItem.Clicked += OnMore;
            moreItem.SetBinding (MenuItem.TextProperty, CreateTranslateBinding ("ButtonMore", moreItem, cell));
            cell.ContextActions.Add (moreItem);

            var deleteItem = new MenuItem ();
            deleteItem.Clicked += OnDelete;
            deleteItem.SetBinding (MenuItem.TextProperty, CreateTranslateBinding ("ButtonDelete", deleteItem, cell));
            deleteItem.IsDestructive = true;
            cell.ContextActions.Add (deleteItem);

            var comment = new ArticleCommentItemTemplate ();
            comment.SetValue (AppName.Core.Effects.ApplyIOSSafeAreaAsPaddingProperty, IOSSafeArea.Left | IOSSafeArea.Right);
            cell.View = comment;

            return cell;
        }

        private static Binding CreateTranslateBinding (string key, MenuItem target, Cell cell)
        {
            IMarkupExtension<Binding> translate = new TranslateExtension
            {
                Key = key,
                Mode = TranslateExtensionMode.Binding
            };

            var services = new XamlServiceProvider ();
            // The array lists the target first and its parent cell after it, the
            // object-and-parents chain a XAML loader would otherwise supply.
            services.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (new object[] { target, cell }, MenuItem.TextProperty, null));

            return translate.ProvideValue (services);
        }
    }
}
