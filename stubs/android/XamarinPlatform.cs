// Stand-in for the Xamarin.Forms Android platform and the Xamarin.Essentials APIs that
// MainActivity and MainPage call. The real ones need an Android device; Essentials' netstandard
// build throws for MainThread and DeviceDisplay. Only the called members are here.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using StandIn;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Puts the stand-in platform in place, as the real Init puts Android's.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new StandInPlatformServices();
            DependencyService.Register<Internals.ISystemResourcesProvider, StandInSystemResourcesProvider>();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        /// <summary>
        /// Each view's focus request is granted as a phone grants it, for the views there now and
        /// those added later.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Page mainPage = application.MainPage;

            StandInPlatformServices.GrantFocusRequests(mainPage);
            foreach (Element element in mainPage.Descendants())
            {
                StandInPlatformServices.GrantFocusRequests(element);
            }
            mainPage.DescendantAdded += (sender, e) => StandInPlatformServices.GrantFocusRequests(e.Element);
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        { }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        { }
    }

    public static class MainThread
    {
        /// <summary>
        /// Runs the action at once on the main thread, else queues it there.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (PhoneMainThread.IsMainThread)
            {
                action();
            }
            else
            {
                PhoneMainThread.Post(action);
            }
        }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// A phone's screen, 2200 pixels high.
        /// </summary>
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(2200);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double height)
        {
            Height = height;
        }

        public double Height { get; }
    }
}
