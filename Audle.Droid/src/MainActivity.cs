using Xamarin.Forms.Platform.Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android.Media;
using System.IO;
using System;

namespace Audle.Droid
{
    /// <summary>
    /// The listed configuration changes do not recreate the activity, so OnCreate does not run
    /// again and start a second timer and player.
    /// </summary>
    [Activity(Label = "Audle", Icon = "@drawable/soundWaveIcon", Theme = "@style/MainTheme", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        public static Context m_theAppContext;

        private Java.Util.Timer m_guiTimer;
        private AndroidAudioPlayer m_audioPlayer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Essentials is initialised before Forms loads the shared app, so shared code can call
            // it from startup.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new SoundWordle.App());

            this.RequestedOrientation = ScreenOrientation.Portrait;//Disable rotation event (for animations too)

            // Application context, not the activity, so this static does not keep the activity
            // alive; PlaySample reads it.
            m_theAppContext = Android.App.Application.Context;//this is to create a AudioPlayer

            m_guiTimer = new Java.Util.Timer();
            // First run immediately, then every 100 ms, on the timer's own thread rather than the
            // UI thread, until OnDestroy cancels it.
            m_guiTimer.Schedule(new GuiTimer(m_guiTimer), 0, 100);

            m_audioPlayer = new AndroidAudioPlayer();
            SoundWordle.MainPage.m_pMainAppInst.m_audioPlayer = m_audioPlayer;

        }//END: OnCreate()

        protected override void OnDestroy()
        {
            // A new creation starts its own timer and player, so this activity's are ended here.
            m_guiTimer.Cancel();
            m_audioPlayer.Release();

            base.OnDestroy();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Forwarded so permission requests made through Essentials complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }  


    }//END: MainActivity : FormsAppCompatActivity



    public class AndroidAudioPlayer : SoundWordle.BaseAudioPlayer
    {

        private MediaPlayer m_mediaPlayer;
        private bool m_bPlayedOnce;
        private bool m_bPreparedOnceAlready;

        private string m_sampleURL = "";

        public AndroidAudioPlayer()
        {
            m_mediaPlayer = new MediaPlayer();
        }


        public override bool LoadSample(string sampleURL)
        {
            try
            {
                m_sampleURL = sampleURL;

                return true;
            }
            catch (System.Exception e)
            {
                return false;
            }

        }



        public async override void PlaySample()
        {
            try
            {
                // Runs once per instance because MediaPlayer accepts SetDataSource only before
                // preparing; later plays reuse this source.
                if (!m_bPreparedOnceAlready)
                {
                    // The stream type must be set before Prepare to take effect.
                    m_mediaPlayer.SetAudioStreamType(Android.Media.Stream.Music);

                    // Use this if you have a remote URL
                    var url = Android.Net.Uri.Parse(m_sampleURL);

                    m_mediaPlayer.SetDataSource(MainActivity.m_theAppContext, url);

                    // Synchronous: blocks the caller until the remote stream has buffered.
                    m_mediaPlayer.Prepare();
                    m_mediaPlayer.SeekTo(0);

                    m_bPreparedOnceAlready = true;
                }

                m_mediaPlayer.Start();
            }
            catch (System.Exception ex)
            {
                // Back to idle, so that the next play sets the source and prepares again.
                m_mediaPlayer.Reset();
                m_bPreparedOnceAlready = false;
            }
        }

        public void Release()
        {
            m_mediaPlayer.Release();
        }

    }//END: AndroidAudioPlayer

    class GuiTimer : Java.Util.TimerTask
    {

        private Java.Util.Timer m_timer;

        public GuiTimer(Java.Util.Timer timer)
        {
            this.m_timer = timer;
        }

        public override void Run()
        {
        }

    }//END: GuiTimer : Java.Util.TimerTask


}//END: namespace Audle.Droid
