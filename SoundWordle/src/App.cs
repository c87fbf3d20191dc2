using Xamarin.Forms;

namespace SoundWordle
{
    /// <summary>
    /// The shared app that each platform head loads; its one page is the game.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
