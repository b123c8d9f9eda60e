/*
 * The launcher activity uses the splash theme, opens MainActivity at once and then closes itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace ShootingIllustrated.Droid
{
    [Activity(Label = "Shooting Illustrated", Icon = "@mipmap/ic_launcher", Theme = "@style/MainTheme.Splash", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LaunchScreenActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            StartActivity(new Intent(this, typeof(MainActivity)));

            // Finishing takes the splash off the back stack, so pressing Back from MainActivity
            // does not return to it.
            Finish();
        }
    }
}
