/*
 * Declares the two operations every concrete audio player must supply: loading a sample from a URL
 * string and playing it.
 */
namespace SoundWordle
{
    // abstract base class
    public abstract class BaseAudioPlayer
    {
        public abstract bool LoadSample(string sampleURL);

        public abstract void PlaySample();
    }

}
