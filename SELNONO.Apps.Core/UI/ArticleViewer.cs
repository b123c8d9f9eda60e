/*
 * Shows a link in a full-page WebView; built from an RSSItem, it also takes the item's title.
 */
using SELNONO.Apps.Core.Data;
using Xamarin.Forms;

namespace SELNONO.Apps.Core.UI
{
    public class ArticleViewer : ContentPage
    {
        public ArticleViewer(RSSItem item) : this(item.Link)
        {
            Title = item.Title;
        }

        public ArticleViewer(string link)
        {
            Content = new WebView { Source = link };
        }
    }
}
