/*
 * Hosts the Forms app on Android: Forms.Init runs before LoadApplication builds the App, then the
 * activity registers for pushes and writes the token or failure to the console.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Pushwoosh;

namespace ShootingIllustrated.Droid
{
    /// <summary>
    /// A rotation or screen size change doesn't recreate the activity, so OnCreate doesn't run
    /// again.
    /// </summary>
    [Activity(Label = "Shooting Illustrated", Icon = "@mipmap/ic_launcher", Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());

            PushNotificationsManager.Instance.RegisterForPushNotifications(new CallbackWrapper
            {
                Callback = result => Console.WriteLine(result.IsSuccess ? $"Push token: {result.Data}" : $"Push failed: {result.Exception}")
            });
        }
    }
}
