/*
 * Holds one feed item's fields as RSSDataSource fills them in.
 */
namespace SELNONO.Apps.Core.Data
{
    public class RSSItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string ImageUrl { get; set; }
    }
}
