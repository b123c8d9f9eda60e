/*
 * Changes how Pushwoosh handles notifications: each received push raises the app badge count, and
 * a tapped push tries to open a matching article on the Xamarin.Forms MainPage. The assembly
 * metadata names this class for Pushwoosh, and the Register attribute gives it that Java name.
 * HandlePush starts OpenArticleAsync without waiting for it and returns false, so the default
 * activity launch still runs.
 */
using Android.App;
using Pushwoosh.Badge;
using Pushwoosh.Notification;
using Android.Content;
using System.Threading.Tasks;
using Xamarin.Forms;
using AndroidX.Annotations;

[assembly: MetaData("com.pushwoosh.notification_service_extension", Value = "org.selnono.shootingillustrated.NotificationServiceExtension")]

namespace ShootingIllustrated.Droid
{
    [Android.Runtime.Register("org/selnono/shootingillustrated/NotificationServiceExtension")]
    public class NotificationServiceExtension : Pushwoosh.Notification.NotificationServiceExtension
    {

        public static Activity CurrentActivity { get; set; }

        protected override bool OnMessageReceived(PushMessage message)
        {
            PushwooshBadge.BadgeNumber++;
            return false;
        }

        protected override void StartActivityForPushMessage(PushMessage message)
        {
            if (!HandlePush(message))
                base.StartActivityForPushMessage(message);
        }

        [MainThread]
        private bool HandlePush(PushMessage message)
        {
            // OpenArticleAsync is not awaited, so this only catches synchronous failures; later
            // exceptions from the delayed task are not seen here.
            try
            {
                // The body becomes the title when the header is just the app name; otherwise the
                // header is used.
                this.OpenArticleAsync(message.Header == "Shooting Illustrated" ? message.Message : message.Header);
            }
            catch (System.Exception)
            {

            }

            return false;
        }

        private async Task OpenArticleAsync(string title)
        {
            // After one second, the title reaches the page only if the current Forms app's
            // MainPage is a MainPage; otherwise nothing opens.
            await Task.Delay(1000);
            if (Xamarin.Forms.Application.Current != null)
            {
                if (Xamarin.Forms.Application.Current.MainPage != null)
                {
                    if (Xamarin.Forms.Application.Current.MainPage is MainPage mainPage)
                    {
                        mainPage.OpenArticle(title);
                    }
                }
            }

        }
    }
}
