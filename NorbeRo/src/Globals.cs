namespace NorbeRo
{
    /// <summary>
    /// Values shared by the whole library: m_junk is a scratch value that code writes to mark a
    /// branch it reached, m_rand the one random generator that CCommon draws from.
    /// </summary>
    public static class Globals
    {
        public static int m_junk = 0;

        public static System.Random m_rand = new System.Random();
    }
}
