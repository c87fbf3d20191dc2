// Stand-in for the Android and Java.Util APIs that MainActivity and the Resource partials call:
// no Android device, emulator or workload can be had here. Only the called members are here.
using System;
using System.IO;
using System.Net.Http;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        public ScreenOrientation RequestedOrientation { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        { }

        protected virtual void OnDestroy()
        { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        { }

        /// <summary>
        /// What Android does to start an activity: OnCreate, with no saved state on a first start.
        /// </summary>
        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }
}

namespace Android.Content
{
    public class Context
    { }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum Permission
    {
        Granted = 0
    }
}

namespace Android.OS
{
    public class Bundle
    { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    { }

    public static class ResourceIdManager
    {
        /// <summary>
        /// On a phone this fixes up the ids of the libraries' resources; here there are none.
        /// </summary>
        public static void UpdateIdValues()
        { }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string m_uriString;

        private Uri(string uriString)
        {
            m_uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return m_uriString;
        }
    }
}

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    /// <summary>
    /// Has no speaker: Prepare reads the whole clip from its address (http, https or file), and
    /// Start says what it plays.
    /// </summary>
    public class MediaPlayer
    {
        private static readonly HttpClient m_httpClient = new HttpClient();

        private Net.Uri m_dataSource;
        private byte[] m_clipBytes;

        public void SetAudioStreamType(Stream streamType)
        { }

        /// <summary>
        /// As on a phone, a source is set on an idle player only, until Reset makes it idle again.
        /// </summary>
        public void SetDataSource(Context context, Net.Uri uri)
        {
            if (m_dataSource != null)
            {
                throw new InvalidOperationException("SetDataSource called in a state other than idle");
            }
            m_dataSource = uri;
        }

        public void Reset()
        {
            m_dataSource = null;
            m_clipBytes = null;
        }

        public void Release()
        {
            Reset();
        }

        /// <summary>
        /// Throws when the clip can't be read, as a phone's player does.
        /// </summary>
        public void Prepare()
        {
            System.Uri clipAddress = new System.Uri(m_dataSource.ToString());
            if (clipAddress.IsFile)
            {
                m_clipBytes = File.ReadAllBytes(clipAddress.LocalPath);
            }
            else
            {
                m_clipBytes = m_httpClient.GetByteArrayAsync(clipAddress).GetAwaiter().GetResult();
            }
        }

        public void SeekTo(int msec)
        { }

        public void Start()
        {
            Console.WriteLine($"MediaPlayer plays {m_dataSource}, {m_clipBytes.Length} bytes");
        }
    }
}

namespace Java.Util
{
    public abstract class TimerTask
    {
        public abstract void Run();
    }

    /// <summary>
    /// Runs each scheduled task on a thread of its own, not on the main thread.
    /// </summary>
    public class Timer
    {
        private System.Threading.Timer m_threadingTimer;

        public void Schedule(TimerTask task, long delay, long period)
        {
            m_threadingTimer = new System.Threading.Timer(state => task.Run(), null, delay, period);
        }

        public void Cancel()
        {
            m_threadingTimer.Dispose();
        }
    }
}
