/*
 * Fetches the whole feed into memory and shows it ten items at a time in Items. Loading and
 * refreshing share one command that refetches, clears Items and shows the first page again; a
 * failed fetch only writes its message and leaves the list as it was.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SELNONO.Apps.Core.Data;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELNONO.Apps.Core.ViewModels
{
    /// <summary>The article list: the feed's items, shown ten at a time.</summary>
    public class MainViewModel
    {
        const int PageSize = 10;
        public RSSDataSource dataSource = new RSSDataSource();
        List<RSSItem> feed = new List<RSSItem>();

        public ObservableCollection<RSSItem> Items { get; } = new ObservableCollection<RSSItem>();
        public int ItemTreshold { get; } = 2;
        public ICommand LoadItemsCommand { get; }
        public ICommand RefreshItemsCommand { get; }
        public ICommand ItemTresholdReachedCommand { get; }
        public ICommand OpenUrlCommand { get; }

        public MainViewModel()
        {
            LoadItemsCommand = RefreshItemsCommand = new Command(LoadItems);
            // Items.Count is where the next page starts: with 12 items in the feed, the first page
            // holds 10, this adds 11 and 12, and a further call adds none.
            ItemTresholdReachedCommand = new Command(() => Show(Items.Count));
            OpenUrlCommand = new Command<string>(async url => await Launcher.OpenAsync(new Uri(url)));
        }

        async void LoadItems()
        {
            try
            {
                feed = await dataSource.GetItems();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            Items.Clear();
            Show(0);
        }

        void Show(int from)
        {
            foreach (var item in feed.Skip(from).Take(PageSize))
                Items.Add(item);
        }
    }
}
