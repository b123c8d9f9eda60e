/*
 * Downloads the feed at Settings.RssUrl and maps each channel item to an RSSItem, stripping markup
 * from descriptions and taking an image URL from the first of four places that has one.
 * FindItemByTitle downloads and parses the whole feed again on every call, then picks the first
 * item whose title matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace SELNONO.Apps.Core.Data
{
    /// <summary>The feed at Settings.RssUrl. Awaits don't come back to the UI thread: a caller may block it.</summary>
    public class RSSDataSource
    {
        static readonly HttpClient client = new HttpClient();
        static readonly XNamespace media = "http://search.yahoo.com/mrss/";
        static readonly XNamespace content = "http://purl.org/rss/1.0/modules/content/";

        public async Task<List<RSSItem>> GetItems()
        {
            var feed = XDocument.Parse(await client.GetStringAsync(Settings.RssUrl).ConfigureAwait(false));
            // Description removes every tag, then decodes entities and trims, so '<p>A &amp;
            // <b>B</b></p> ' becomes 'A & B'. ImageUrl tries the enclosure, then media:content,
            // then an img in content:encoded, then an img in description, and is null if all four
            // fail.
            return feed.Root.Elements("channel").Elements("item").Select(item => new RSSItem
            {
                Title = (string)item.Element("title"),
                Link = (string)item.Element("link"),
                Description = WebUtility.HtmlDecode(Regex.Replace((string)item.Element("description") ?? "", "<[^>]*>", "")).Trim(),
                ImageUrl = (string)item.Element("enclosure")?.Attribute("url")
                    ?? (string)item.Element(media + "content")?.Attribute("url")
                    ?? FirstImage((string)item.Element(content + "encoded"))
                    ?? FirstImage((string)item.Element("description"))
            }).ToList();
        }

        static string FirstImage(string html)
        {
            var match = Regex.Match(html ?? "", "<img[^>]*\\ssrc=[\"']([^\"']+)", RegexOptions.IgnoreCase);
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }

        public async Task<RSSItem> FindItemByTitle(string title)
        {
            var items = await GetItems().ConfigureAwait(false);
            // The match trims both titles and ignores case; title must not be null.
            return items.FirstOrDefault(item => string.Equals(item.Title?.Trim(), title.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
