// Stand-in for Android (Java interop, activities, intents, the main thread's looper). For the phone: Launch starts
// the MainLauncher activity, with the calling thread as the main thread; Front is the activity in front.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Java.Lang
{
    public class Object { }
}

namespace Android.Runtime
{
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) => Name = name;
        public string Name { get; }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object { }

    public class Intent
    {
        public Intent(Context context, Type type) => Type = type;
        public Type Type { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.OS
{
    public class Bundle { }

    /// <summary>What the app posts to the main thread runs in Run.</summary>
    public class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        public static Looper Main { get; internal set; }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public void Run(int timeout = 0)
        {
            // Unlike Android's Looper.loop, which runs until quit, Run returns when the queue is
            // empty; only the first take waits, up to timeout milliseconds.
            for (var wait = timeout; queue.TryTake(out var message, wait); wait = 0)
                message();
        }
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label, Icon, Theme;
        public bool MainLauncher;
        public ScreenOrientation ScreenOrientation;
        public ConfigChanges ConfigurationChanges;
    }

    public class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) => Name = name;
        public string Name { get; }
        public string Value;
    }

    public class Activity : Context
    {
        public static Activity Front { get; private set; }
        public bool IsFinishing { get; private set; }

        public static Activity Launch(Assembly app)
        {
            SynchronizationContext.SetSynchronizationContext(Looper.Main = new Looper());
            return Start(app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        static Activity Start(Type type)
        {
            var activity = Front = (Activity)System.Activator.CreateInstance(type);
            activity.OnCreate(null);
            return activity;
        }

        public void Resume() => OnResume();

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnResume() { }

        /// <summary>
        /// Creates the activity and calls OnCreate at once; Android starts it later.
        /// </summary>
        public void StartActivity(Intent intent) => Start(intent.Type);

        /// <summary>
        /// Only sets the flag; Android also goes on to destroy the activity.
        /// </summary>
        public void Finish() => IsFinishing = true;
    }
}

namespace AndroidX.Annotations
{
    public class MainThreadAttribute : Attribute { }
}
