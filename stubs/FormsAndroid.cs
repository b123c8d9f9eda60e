// Stand-in for Xamarin.Forms' Android platform: Forms.Init and the activity that hosts the application. There is
// no renderer: a modal page is shown by sending it Appearing, and closed by sending it Disappearing.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Android.Content.Context activity, Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            /// <summary>
            /// Runs the action at once on the calling thread; Forms on Android posts it to the main
            /// looper instead.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            /// <summary>
            /// Every named size is 14 here, whatever the size or control, unlike Forms on Android,
            /// where they differ per size.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type type, bool old) => 14;
            public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore();
            public Ticker CreateTicker() => throw new NotImplementedException();
            public string GetHash(string input) => throw new NotImplementedException();
            public string GetMD5Hash(string input) => throw new NotImplementedException();
            public Color GetNamedColor(string name) => throw new NotImplementedException();
            public SizeRequest GetNativeSize(VisualElement view, double width, double height) => throw new NotImplementedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken token) => throw new NotImplementedException();
            public void OpenUriAction(Uri uri) => throw new NotImplementedException();
            public void QuitApplication() => throw new NotImplementedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotImplementedException();
        }

        class UserStore : IIsolatedStorageFile
        {
            /// <summary>
            /// Nothing is stored here: directories are never created, and every file or directory
            /// lookup gives false.
            /// </summary>
            public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(false);
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotImplementedException();
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotImplementedException();
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotImplementedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            application.ModalPushed += (sender, e) => e.Modal.SendAppearing();
            application.ModalPopped += (sender, e) => e.Modal.SendDisappearing();
            application.SendStart();
        }

        protected override void OnResume() => application.SendResume();
    }
}
