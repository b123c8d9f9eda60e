// The phone: the device and its user. Launches the app's MainLauncher activity, then takes the user's actions
// from stdin: list, more, tap N, back, link N, resume, push HEADER|MESSAGE, open, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Pushwoosh.Notification;
using SELNONO.Apps.Core.Data;
using Xamarin.Forms;
using static Phone;

Activity.Launch(Assembly.Load("ShootingIllustrated.Droid"));
Looper.Main.Run(5000);
var page = Application.Current.MainPage;
var list = page.FindByName<CollectionView>("cv");
var modals = page.Navigation.ModalStack;
string line;
while ((line = Console.ReadLine()) != null && line != "quit")
{
    var words = line.Split(' ', 2);
    int.TryParse(words.Last(), out var number);
    var shown = modals.Count;
    Looper.Main.Run();
    switch (words[0])
    {
        case "list":
            var n = 0;
            foreach (RSSItem item in list.ItemsSource)
                Console.WriteLine($"{++n}. {item.Title} | {item.Description} | {item.ImageUrl}");
            break;
        case "more":
            list.SendRemainingItemsThresholdReached();
            break;
        case "resume":
            Activity.Front.Resume();
            Looper.Main.Run(5000);
            break;
        case "tap":
            TapArticle(page, list.ItemsSource.Cast<object>().ElementAt(number - 1));
            break;
        case "back":
            _ = page.Navigation.PopModalAsync();
            break;
        case "link":
            Tap(HeaderImages(page).ElementAt(number - 1));
            break;
        case "push":
            var push = words[1].Split('|');
            NotificationServiceExtension.Receive(push[0], push[1]);
            break;
        case "open":
            NotificationServiceExtension.Open();
            RunUntil(() => modals.Count > shown);
            break;
    }
    if (modals.Count > shown)
        Console.WriteLine($"Article: {Shown(page)}");
}

// What the user does, shared with the tests.
public static class Phone
{
    public static void Tap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);

    public static void TapArticle(Page page, object item)
    {
        // Taps a fresh row built from the template, not a row the list has rendered.
        var row = (View)page.FindByName<CollectionView>("cv").ItemTemplate.CreateContent();
        row.BindingContext = item;
        Tap(row);
    }

    // The header template's images: their names are outside the page's namescope.
    public static IEnumerable<Image> HeaderImages(Page page) => Enumerable.Range(0, 4).Aggregate(
        new Element[] { page.FindByName<ContentView>("contentView") }.AsEnumerable(),
        (elements, _) => elements.SelectMany(e => ((IElementController)e).LogicalChildren)).OfType<Image>();

    public static string Shown(Page page) => page.Navigation.ModalStack.LastOrDefault() is NavigationPage { CurrentPage: ContentPage viewer }
        ? $"{viewer.Title} | {((UrlWebViewSource)((WebView)viewer.Content).Source).Url}" : null;

    public static void RunUntil(Func<bool> done)
    {
        for (var end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end;)
            Looper.Main.Run(100);
    }
}
