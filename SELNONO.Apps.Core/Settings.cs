/*
 * Process-wide values with no defaults; RSSDataSource reads RssUrl at each fetch, so setting it
 * changes the next load.
 */
namespace SELNONO.Apps.Core
{
    public static class Settings
    {
        public static string RssUrl { get; set; }
        public static string FaceBookUrl { get; set; }
        public static string Logo { get; set; }
        public static string SiteName { get; set; }
        public static string SiteUrl { get; set; }
        public static string TwitterUrl { get; set; }
        public static string YouTubeUrl { get; set; }
    }
}
