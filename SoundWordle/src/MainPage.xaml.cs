using Xamarin.Forms;

namespace SoundWordle
{
    public partial class MainPage : ContentPage
    {
        // NOTE ... the MainPage class is now totally described on the other partial class definitions
    }
}
