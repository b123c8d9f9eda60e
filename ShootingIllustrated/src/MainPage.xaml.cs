/*
 * Lists feed items from a view model and opens them on tap. Setting the view model in the
 * constructor starts the item load through the binding-context override. Articles open as modal
 * viewers, one at a time, and links go to the system launcher.
 */
using System;
using FFImageLoading.Forms;
using SELNONO.Apps.Core.UI;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using SELNONO.Apps.Core.Data;
using SELNONO.Apps.Core.ViewModels;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace ShootingIllustrated
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// True while a tapped article viewer is showing, so extra taps push no second viewer.
        /// </summary>
        bool articleOpened = false;
        public MainPage()
        {
            InitializeComponent();
            BindingContext = new MainViewModel();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            (BindingContext as MainViewModel).LoadItemsCommand.Execute(null);
            Console.Write((BindingContext as MainViewModel).Items);
        }
        public void Refresh()
        {
            (BindingContext as MainViewModel).RefreshItemsCommand.Execute(null);
        }
        protected async void OpenUrl(object sender, EventArgs args)
        {
            // The tap parameter must read as an absolute URI, or the Uri constructor throws.
            await Xamarin.Essentials.Launcher.OpenAsync(new Uri((args as TappedEventArgs).Parameter.ToString()));
        }
        protected async void OpenArticle(object sender, EventArgs args)
        {
            if (!articleOpened)
            {
                articleOpened = true;
                ArticleViewer articleViewer = new ArticleViewer((args as TappedEventArgs).Parameter as RSSItem);
                // Clearing the flag when the viewer closes lets the next tap open an article.
                articleViewer.Disappearing += (viewer, e) =>
                 {
                     articleOpened = false;
                 };
                await Navigation.PushModalAsync(new NavigationPage(articleViewer));
            }
        }

        public async void OpenArticle(string title)
        {
            var item = (BindingContext as MainViewModel).dataSource.FindItemByTitle(title).Result;
            if (item != null)
            {
                // Opens from the item's link without animation and bypasses the articleOpened
                // guard.
                await Navigation.PushModalAsync(new NavigationPage(new ArticleViewer(item.Link)), false);
            }
        }
    }
}
