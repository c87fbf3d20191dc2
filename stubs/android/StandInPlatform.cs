// Stand-in for the phone's platform under Xamarin.Forms: its main thread with the queue that
// thread pumps, and the platform services that Forms asks for (named sizes, "Android" as the
// runtime platform, focus granted to views).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    /// <summary>
    /// The main thread is the thread that launched the activity; actions posted from other threads
    /// wait in the queue until that thread pumps it.
    /// </summary>
    public static class PhoneMainThread
    {
        private static Thread m_mainThread;
        private static readonly ConcurrentQueue<Action> m_queuedActions = new ConcurrentQueue<Action>();
        private static readonly AutoResetEvent m_actionQueuedEvent = new AutoResetEvent(false);

        public static bool IsMainThread => Thread.CurrentThread == m_mainThread;

        /// <summary>
        /// Does what Android does to launch an activity: creates it and calls its OnCreate, with
        /// no saved state, on the calling thread, which becomes the main thread.
        /// </summary>
        public static TActivity LaunchActivity<TActivity>() where TActivity : Activity, new()
        {
            m_mainThread = Thread.CurrentThread;

            TActivity activity = new TActivity();
            activity.PerformCreate(null);
            return activity;
        }

        public static void Post(Action action)
        {
            m_queuedActions.Enqueue(action);
            m_actionQueuedEvent.Set();
        }

        /// <summary>
        /// Runs the queued actions, in order, until condition holds or timeLimit has passed; true
        /// when condition held. Called on the main thread only.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, TimeSpan timeLimit)
        {
            DateTime giveUpTime = DateTime.Now + timeLimit;
            while (true)
            {
                while (m_queuedActions.TryDequeue(out Action action))
                {
                    action();
                }

                if (condition())
                {
                    return true;
                }

                TimeSpan timeLeft = giveUpTime - DateTime.Now;
                if (timeLeft <= TimeSpan.Zero)
                {
                    return false;
                }

                // Conditions may also change on other threads, so the wait is short.
                m_actionQueuedEvent.WaitOne(TimeSpan.FromMilliseconds(Math.Min(timeLeft.TotalMilliseconds, 20)));
            }
        }
    }

    public class StandInPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !PhoneMainThread.IsMainThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            PhoneMainThread.Post(action);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        /// <summary>
        /// Android's sizes, in device-independent pixels.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        /// <summary>
        /// A view's focus request is granted, and IsFocused set on the main thread, as a phone's
        /// focus-change callback does.
        /// </summary>
        public static void GrantFocusRequests(Element element)
        {
            if (element is VisualElement visualElement)
            {
                visualElement.FocusChangeRequested += (sender, focusRequest) =>
                {
                    focusRequest.Result = true;
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                        visualElement.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focusRequest.Focus));
                };
            }
        }

        // The game calls none of these.
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    }

    public class StandInSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
