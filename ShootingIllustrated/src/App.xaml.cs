/*
 * Bootstraps the Xamarin.Forms application. The constructor loads the XAML resources, fills the
 * shared static Settings with feed, social-media, logo and site values, and then creates the main
 * page. On resume, the main page is refreshed when internet access is available.
 */
using Xamarin.Forms;
using SELNONO.Apps.Core;

namespace ShootingIllustrated
{
    public partial class App : Application
    {
        public App()
        {
			InitializeComponent();
			// Runs before MainPage is created, so the settings are already populated when the page
			// is built.
			ConfigureSettings();
			MainPage = new MainPage();
        }
		
		void Current_RequestedThemeChanged(object sender, AppThemeChangedEventArgs e) => 
            Application.Current.UserAppTheme = e.RequestedTheme;

		protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }    

        protected override void OnResume()
        {
            //refresh data if internet back on
            if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                (MainPage as MainPage).Refresh();
        }
        
        protected void ConfigureSettings() 
        {
            Settings.RssUrl = "https://www.sportmagazine.example/rss";
            Settings.FaceBookUrl = "https://www.facebook.com/examplesisterpage";
            Settings.Logo ="AmericanRifleman.Assets.arLogo.png";
            Settings.SiteName = "Shooting Illustrated";
            Settings.SiteUrl = "https://www.sportmagazine.example";
            Settings.TwitterUrl = "https://twitter.com/example_sister";   
            Settings.YouTubeUrl = "https://www.youtube.com/user/examplepubs";      
        }
    }
}
