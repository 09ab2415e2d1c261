/*
 * Drives the article pages through the shared session. Each test opens a page from the menu and
 * waits for text to appear on the rendered screen. It then checks the rows or lines drawn from the
 * seeded articles, taps a row, card or button, and checks what comes up. Screen is read as plain
 * text: list rows look like "[row n]" followed by fields joined by " | ", and row actions look
 * like "[action] text". AssertDetailOf is the shared last step for every page that pushes
 * ArticleDetailPage, so a change in what the detail page shows affects each test that calls it.
 */
using System.Linq;
using AppName.Resx;
using FormsHost;
using Xamarin.Forms;
using Xunit;

namespace AppName.Tests
{
    public class ArticlesTests : AppSession
    {
        public ArticlesTests(ApiFixture api) : base(api) { }

        // The detail page pushed by a tap shows the tapped article and the sample comments.
        void AssertDetailOf(string title, string body)
        {
            // The wait comes before Current is read, so Title is taken from the detail page and
            // not from the list page that was tapped.
            WaitFor<ArticleDetailPage>();
            Assert.Equal(title, Current.Title);
            Assert.Contains(body, Screen);
            // The same commenter is expected for every article passed in. This line therefore
            // proves the comments are drawn, not which article they belong to.
            Assert.Contains("Clara Webb", Screen);
        }

        [Fact]
        public void ArticlesListShowsItsArticlesAndOpensTheTappedOne()
        {
            OpenFromMenu(AppResources.PageTitleArticlesList);
            // The whole first row is waited for, with title, category and age joined by " | ", so
            // the test only goes on once the list has bound its items.
            WaitForText("[row 1] The quiet return of the night train | Travel | 2 hours ago");
            Assert.Contains("[row 4] A stadium built from old containers", Screen);
            // TapRow counts rows as "[row n]" numbers them, starting at 1, so 2 is the bakery
            // article checked next.
            StubPlatform.TapRow(Current, 2);
            AssertDetailOf("Inside the city's smallest bakery", "Two ovens, one counter");
        }

        [Fact]
        public void ArticlesListVariantShowsAuthorsAndCountsAndOpensTheTappedOne()
        {
            OpenFromMenu(AppResources.PageTitleArticlesListVariant);
            WaitForText("Marc Oliver | How a library learned to lend tools | Community | 4 hours ago");
            // 86 is matched with a bar on each side so it stands as a whole field. 31 has only the
            // leading bar, which also passes when it is the last field of its row.
            Assert.Contains("| 86 |", Screen);
            Assert.Contains("| 31", Screen);
            StubPlatform.TapRow(Current, 3);
            AssertDetailOf("The last lighthouse keeper", "Forty years on a rock");
            // Besides the shared commenter, this article's detail also shows a second name.
            Assert.Contains("Nora Fields", Screen);
        }

        [Fact]
        public void ArticlesFeedShowsItsPostsAndOpensTheTappedOne()
        {
            OpenFromMenu(AppResources.PageTitleArticlesFeed);
            WaitForText("[row 2] Ana Costa | Learning to sail at sixty | 1 hour ago");
            // Row 2 is the one waited for, but row 1 is tapped, so the detail expected is that of
            // the first post.
            StubPlatform.TapRow(Current, 1);
            AssertDetailOf("Rain gardens are changing our streets", "Planted kerbs");
        }

        [Fact]
        public void ArticlesClassicViewShowsTitlesWithBodiesAndOpensTheTappedOne()
        {
            OpenFromMenu(AppResources.PageTitleArticlesClassicView);
            // Classic rows put the age between the title and the start of the body.
            WaitForText("[row 3] Winter on the island | 3 days ago | When the ferries thin out");
            StubPlatform.TapRow(Current, 3);
            AssertDetailOf("Winter on the island", "the islanders get their beaches back");
        }

        [Fact]
        public void ArticlesColumnsHeadsWithTheFirstArticleAndOpensTappedCards()
        {
            OpenFromMenu(AppResources.PageTitleArticlesColumns);
            WaitForText("Cities planting forests on rooftops");
            var lines = Screen.Split('\n');
            // Splitting into lines and using Single requires the first article's title to appear
            // exactly once as a whole line, even though it heads the page.
            Assert.Single(lines, l => l == "Cities planting forests on rooftops");
            Assert.Contains("Repair cafés on every block", lines);
            // A card is opened first. The header article is opened after coming back, so both the
            // cards and the header must open their own article.
            Tap("Night skies without streetlights");
            AssertDetailOf("Night skies without streetlights", "switched its lamps off");
            StubPlatform.Back(app);
            // Waiting for the columns page again before the next tap makes Tap search that page's
            // text and not the detail page's.
            WaitFor<ArticlesColumnsPage>();
            Tap("Cities planting forests on rooftops");
            AssertDetailOf("Cities planting forests on rooftops", "flat roofs");
        }

        [Fact]
        public void ArticlesBrowserShowsTheHeaderCarouselAndBothCardRows()
        {
            OpenFromMenu(AppResources.PageTitleArticlesBrowser);
            WaitForText("The glassblowers of the north");
            var lines = Screen.Split('\n').ToList();
            // This title must fill exactly two whole lines, while the next one must fill exactly
            // one.
            Assert.Equal(2, lines.Count(l => l == "Crossing the desert by bicycle"));
            Assert.Single(lines, l => l == "The orchestra that plays in car parks");
            // IndexOf gives positions in the screen text, so the rice article must be drawn before
            // the maps article.
            Assert.True(lines.IndexOf("Growing rice on a city roof") < lines.IndexOf("Maps drawn by hand"));
        }

        [Fact]
        public void CurvedHeaderArticleShowsArticleRelatedNewsAndComments()
        {
            OpenFromMenu(AppResources.PageTitleCurvedHeaderArticle);
            WaitForText("Following the salmon upstream");
            Assert.Contains("64", Screen);
            // Row numbers run on across the page's lists: a related news item is row 3 and a
            // comment is row 5.
            Assert.Contains("[row 3] Last month | Science | The fish ladder at the old mill", Screen);
            Assert.Contains("2 Comments", Screen);
            Assert.Contains("[row 5] Dan Moore | 3 hours ago | Great photographs.", Screen);
            // The add-comment button is expected to bring up the "Add comment" alert.
            Tap(AppResources.ButtonAddComment);
            WaitForAlert("Add comment");
        }

        [Fact]
        public void ParallaxHeaderArticleShowsArticleCardsAuthorAndComments()
        {
            OpenFromMenu(AppResources.PageTitleParallaxHeaderArticle);
            WaitForText("A summer in the high meadows");
            // Unlike the detail pages, this page keeps the menu's own resource title.
            Assert.Equal(AppResources.PageTitleParallaxHeaderArticle, Current.Title);
            Assert.Contains("Shepherds still walk", Screen);
            Assert.Contains("600", Screen);
            Assert.Contains("Sheep in the flock", Screen);
            Assert.Contains("Helen Gray", Screen);
            Assert.Contains("3 Comments", Screen);
            Assert.Contains("[row 2] Mia Ross | Yesterday | Which valley is this?", Screen);
            // The gallery is read from the view tree, not from Screen. Each item's Content is cast
            // to a CachedImage whose Source is cast to a FileImageSource, and the file names must
            // come in this order. Any other content or source type makes a cast throw.
            var gallery = Current.Descendants().OfType<FullHeaderArticleGalleryItemTemplate>();
            Assert.Equal(new[] { "article_26.jpg", "article_27.jpg", "article_28.jpg" },
                gallery.Select(g => ((FileImageSource)((FFImageLoading.Forms.CachedImage)g.Content).Source).File));
            Tap(AppResources.ButtonAddComment);
            WaitForAlert("Add comment");
        }

        [Fact]
        public void CommentActionsOfTheDetailShowOrRemoveThatComment()
        {
            OpenFromMenu(AppResources.PageTitleArticlesList);
            // Waiting for "[row 1]" is enough to know the list is bound before its first row is
            // tapped.
            WaitForText("[row 1]");
            StubPlatform.TapRow(Current, 1);
            WaitFor<ArticleDetailPage>();
            // The second comment row ends with its two actions, each written as "[action]" plus
            // the localized button text.
            Assert.Contains($"[row 2] Ben Ortiz | 2 hours ago | I would love a follow-up piece. | [action] {AppResources.ButtonMore} | [action] {AppResources.ButtonDelete}", Screen);
            // The 2 picks the second More button on screen, the one on Ben Ortiz's row checked
            // above.
            Tap(AppResources.ButtonMore, 2);
            WaitForAlert("Ben Ortiz: I would love a follow-up piece.");
            Tap(AppResources.ButtonDelete, 2);
            // No wait follows the delete. The row must be gone at once, with the next comment, Eva
            // Lind, moved up to row 2.
            Assert.DoesNotContain("Ben Ortiz", Screen);
            Assert.Contains("[row 2] Eva Lind", Screen);
        }
    }
}
