/*
 * Plain data shapes for articles, users, comments and figure cards, and view models that fill them
 * from sample files through SampleData.Load. Each view model loads its data once in its
 * constructor and exposes it through get-only properties; the list view model is reused by the
 * columns one with another file name.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace AppName
{
    public class ArticleData
    {
        public string Title { get; set; }
        public string Section { get; set; }
        public string When { get; set; }
        public string Body { get; set; }
        public string BackgroundImage { get; set; }
        public string Avatar { get; set; }
        public string Author { get; set; }
        public string QuoteAuthor { get; set; }
        public int Likes { get; set; }
        public int Followers { get; set; }
    }

    public class ArticleUser
    {
        public string Name { get; set; }
        public string Avatar { get; set; }
    }

    public class ArticleCommentData
    {
        public ArticleUser From { get; set; }
        public string When { get; set; }
        public string Body { get; set; }
    }

    public class ArticleCardData
    {
        public string Icon { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// The articles of a list page; with no page name given, those of the articles list.
    /// </summary>
    public class ArticlesListViewModel
    {
        public ArticlesListViewModel() : this("ArticlesListPage.xaml") { }

        /// <summary>
        /// The list is kept as SampleData.Load returns it; the property has no setter, but the list
        /// itself can still be changed, as ArticlesColumnsViewModel does.
        /// </summary>
        public ArticlesListViewModel(string fileName) => List = SampleData.Load<List<ArticleData>>(fileName);

        public List<ArticleData> List { get; }
    }

    /// <summary>
    /// The first article of the page's data heads the page, the others fill the columns.
    /// </summary>
    public class ArticlesColumnsViewModel
    {
        public ArticlesColumnsViewModel()
        {
            Secondary = new ArticlesListViewModel("ArticlesColumnsPage.xaml");
            // Taking the first article and then removing it keeps it out of the columns: five
            // articles give Main plus four in Secondary.List. An empty file makes List[0] throw.
            Main = Secondary.List[0];
            Secondary.List.RemoveAt(0);
        }

        public ArticleData Main { get; }
        public ArticlesListViewModel Secondary { get; }
    }

    public class ArticlesBrowserViewModel
    {
        public ArticlesBrowserViewModel()
        {
            var data = SampleData.Load<Dictionary<string, List<ArticleData>>>("ArticlesBrowserPage.xaml");
            // Both keys have to be in the file; the dictionary indexer throws for a missing one.
            Articles = data["Articles"];
            Related = data["Related"];
        }

        public List<ArticleData> Articles { get; }
        public List<ArticleData> Related { get; }
    }

    /// <summary>
    /// One article with its related articles, comments and, where the page has them, figure cards.
    /// </summary>
    public class ComplexArticleDetailViewModel
    {
        public ComplexArticleDetailViewModel(string fileName)
        {
            var data = SampleData.Load<JObject>(fileName);
            Article = data["Article"].ToObject<ArticleData>();
            Related = data["Related"].ToObject<List<ArticleData>>();
            Comments = data["Comments"].ToObject<List<ArticleCommentData>>();
            // Only Cards may be missing: the JObject indexer gives null for an absent key, which
            // ?. turns into a null Cards, while the three lines above would throw instead.
            Cards = data["Cards"]?.ToObject<List<ArticleCardData>>();
        }

        public ArticleData Article { get; }
        public List<ArticleData> Related { get; }
        public List<ArticleCommentData> Comments { get; }
        public List<ArticleCardData> Cards { get; }
    }
}
