/*
 * Runs the app in this process against an HttpListener on a random local port that answers every
 * request with the current feed string, so a test can swap the feed between loads or stop the
 * site. After Start, tests act through the Phone helpers and check the view model's Items, the
 * modal stack and the captured console output.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Android.App;
using Android.OS;
using Pushwoosh.Badge;
using SELNONO.Apps.Core;
using SELNONO.Apps.Core.Data;
using SELNONO.Apps.Core.ViewModels;
using ShootingIllustrated;
using ShootingIllustrated.Droid;
using Xamarin.Forms;
using Xunit;
using static Phone;

// Drives the app as the phone does, with its feed served on 127.0.0.1.
public class AppTests : IDisposable
{
    /// <summary>
    /// Four items, one per image source in the order tried; the first and third also carry a later
    /// source that must lose, and the first has markup to strip and decode.
    /// </summary>
    const string Special = @"<item><title> Range Day </title><link>s/range</link><description>&lt;p&gt;A &amp;amp; &lt;b&gt;B&lt;/b&gt;&lt;/p&gt; </description>
<enclosure url='s/e' /><media:content url='s/x' /></item><item><title>Media</title><media:content url='s/media' /></item>
<item><title>Encoded</title><description>&lt;img src='s/x'&gt;</description><content:encoded>&lt;img alt='' src='s/encoded'&gt;</content:encoded></item>
<item><title>Described</title><link>s/described</link><description>&lt;img src='s/described'&gt;Text</description></item>";

    readonly HttpListener site = new HttpListener();
    readonly StringWriter console = new StringWriter();
    readonly string url = $"http://127.0.0.1:{new Random().Next(20000, 40000)}/rss/";
    string feed;

    public AppTests()
    {
        site.Prefixes.Add(url);
        site.Start();
        site.BeginGetContext(Serve, null);
        Console.SetOut(console);
    }

    void Serve(IAsyncResult result)
    {
        var context = site.EndGetContext(result);
        site.BeginGetContext(Serve, null);
        // feed is read per request, so a change reaches the next load.
        context.Response.Close(Encoding.UTF8.GetBytes(feed), false);
    }

    public void Dispose() => site.Abort();

    /// <summary>
    /// The Special items, then plain items '&lt;title&gt; 1' to '&lt;title&gt; plain', inside an
    /// rss root that declares the media and content namespaces.
    /// </summary>
    static string Feed(int plain, string title = "Plain", string special = Special) =>
        "<rss xmlns:media='http://search.yahoo.com/mrss/' xmlns:content='http://purl.org/rss/1.0/modules/content/'><channel>" + special
        + string.Concat(Enumerable.Range(1, plain).Select(i => $"<item><title>{title} {i}</title></item>")) + "</channel></rss>";

    // Launches the app, then builds its MainPage again with the feed at this site.
    MainPage Start(string feed)
    {
        this.feed = feed;
        Activity.Launch(typeof(MainActivity).Assembly);
        Settings.RssUrl = url;
        var page = new MainPage();
        Application.Current.MainPage = page;
        // RunUntil pumps the main Looper, where posted work runs, until items appear or five
        // seconds pass.
        RunUntil(() => Items(page).Any());
        return page;
    }

    static ObservableCollection<RSSItem> Items(Page page) => ((MainViewModel)page.BindingContext).Items;

    [Fact]
    public void StartHandsOffFromSplashToMainPageAndRegistersForPushes()
    {
        var splash = Activity.Launch(typeof(MainActivity).Assembly);

        // The MainLauncher activity is LaunchScreenActivity; it must have finished itself and
        // brought MainActivity to the front.
        Assert.True(Assert.IsType<LaunchScreenActivity>(splash).IsFinishing);
        Assert.IsType<MainActivity>(Activity.Front);
        Assert.IsType<MainViewModel>(Assert.IsType<MainPage>(Application.Current.MainPage).BindingContext);
        Assert.Matches("Push token: [0-9a-f]{32}", console.ToString());
    }

    [Fact]
    public void ListShowsTheFirstTenArticlesParsedAndMoreAppendsTheRest()
    {
        var page = Start(Feed(8));
        var items = Items(page);

        Assert.Equal(10, items.Count);
        Assert.Equal(new[] { "A & B", "", "", "Text" }, items.Take(4).Select(item => item.Description));
        Assert.Equal(new[] { "s/e", "s/media", "s/encoded", "s/described", null }, items.Take(5).Select(item => item.ImageUrl));

        // The first call adds items 11 and 12; the second starts at Items.Count 12 and adds
        // nothing.
        page.FindByName<CollectionView>("cv").SendRemainingItemsThresholdReached();
        page.FindByName<CollectionView>("cv").SendRemainingItemsThresholdReached();
        Assert.Equal(12, items.Count);
        Assert.Equal("Plain 8", items.Last().Title);
    }

    [Fact]
    public void ResumeReloadsTheFeedAsItIsNowAndKeepsTheListWhenItCannotBeHad()
    {
        var page = Start(Feed(8));
        feed = Feed(2, "New", "");

        // Two items afterwards, not twelve plus two: the reload cleared the list before showing
        // the new feed.
        Activity.Front.Resume();
        RunUntil(() => Items(page).Count == 2);
        Assert.Equal(new[] { "New 1", "New 2" }, Items(page).Select(item => item.Title));

        // With the site stopped the fetch fails; once its message is logged, the two items must
        // still be there.
        site.Stop();
        Activity.Front.Resume();
        RunUntil(() => console.ToString().Contains("refused"));
        Assert.Contains("refused", console.ToString());
        Assert.Equal(2, Items(page).Count);
    }

    [Fact]
    public void TapOpensTheArticleOnceUntilItIsClosed()
    {
        var page = Start(Feed(1));

        TapArticle(page, Items(page)[3]);
        TapArticle(page, Items(page)[0]);
        Assert.Equal("Described | s/described", Shown(page));
        Assert.Single(page.Navigation.ModalStack);

        page.Navigation.PopModalAsync();
        TapArticle(page, Items(page)[0]);
        // Titles are not trimmed, and Shown joins title and link with ' | '.
        Assert.Equal(" Range Day  | s/range", Shown(page));
    }

    [Fact]
    public void HeaderImagesOpenTheirOwnUrls()
    {
        var images = HeaderImages(Start(Feed(1))).ToList();

        images.ForEach(Tap);

        Assert.Equal(5, images.Count);
        Assert.Equal(images.Select(image => $"Launcher opens {new Uri((string)image.GestureRecognizers.OfType<TapGestureRecognizer>().First().CommandParameter)}"),
            console.ToString().Split(Environment.NewLine).Where(line => line.StartsWith("Launcher")));
    }

    /// <summary>
    /// The article may be named by the header or the message; 'range day' is expected to match '
    /// Range Day ' once both are trimmed and case is ignored.
    /// </summary>
    [Theory]
    [InlineData("Shooting Illustrated", "range day", "s/range")]
    [InlineData("Described", "anything", "s/described")]
    [InlineData("Shooting Illustrated", "No Such Article", null)]
    public void PushShowsWithBadgeAndOpensTheArticleItTitles(string header, string message, string link)
    {
        var page = Start(Feed(1));
        var badge = PushwooshBadge.BadgeNumber + 1;

        NotificationServiceExtension.Receive(header, message);
        Assert.Contains($"Notification: {header}: {message} (badge {badge})", console.ToString());

        NotificationServiceExtension.Open();
        RunUntil(() => page.Navigation.ModalStack.Any());

        // The opened viewer has no title, as with the link-only ArticleViewer constructor, so
        // Shown gives ' | s/range' and Substring(3) leaves the link; when nothing opens, Shown's
        // null passes through.
        Assert.Equal(link, Shown(page)?.Substring(3));
    }
}
