// Stand-in for the Pushwoosh SDK and its push server: registering answers with a new token; a push goes to the
// notification service extension that the app names in its MetaData, found as the SDK finds it.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Runtime;
using Pushwoosh.Badge;
using Pushwoosh.Function;

namespace Pushwoosh
{
    public class PushNotificationsManager
    {
        public static PushNotificationsManager Instance { get; } = new PushNotificationsManager();

        public void RegisterForPushNotifications(ICallback callback) =>
            callback.Process(new Result { IsSuccess = true, Data = Guid.NewGuid().ToString("N") });
    }
}

namespace Pushwoosh.Function
{
    public interface ICallback
    {
        void Process(Result result);
    }

    public class Result
    {
        public bool IsSuccess;
        public object Data;
        public Exception Exception;
    }
}

namespace Pushwoosh.Badge
{
    public static class PushwooshBadge
    {
        public static int BadgeNumber { get; set; }
    }
}

namespace Pushwoosh.Notification
{
    public class PushMessage
    {
        public string Header, Message;
    }

    public class NotificationServiceExtension : Java.Lang.Object
    {
        static PushMessage last;

        /// <summary>A push arrives; unless the extension handles it, its notification shows. Open taps it.</summary>
        public static void Receive(string header, string message)
        {
            last = new PushMessage { Header = header, Message = message };
            if (!Create().OnMessageReceived(last))
                Console.WriteLine($"Notification: {header}: {message} (badge {PushwooshBadge.BadgeNumber})");
        }

        public static void Open() => Create().StartActivityForPushMessage(last);

        static NotificationServiceExtension Create()
        {
            var entry = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetCustomAttributes<MetaDataAttribute>()
                .Where(m => m.Name == "com.pushwoosh.notification_service_extension").Select(m => (app: a, name: m.Value))).First();
            return (NotificationServiceExtension)Activator.CreateInstance(entry.app.GetTypes()
                .Single(t => t.GetCustomAttribute<RegisterAttribute>()?.Name.Replace('/', '.') == entry.name));
        }

        protected virtual bool OnMessageReceived(PushMessage message) => false;

        /// <summary>Brings the app to the front.</summary>
        protected virtual void StartActivityForPushMessage(PushMessage message) => Activity.Front.Resume();
    }
}
