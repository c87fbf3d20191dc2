namespace NorbeRo
{
    /// <summary>
    /// A System.Random seeded with the given number, so two of them built with one seed give one
    /// sequence.
    /// </summary>
    public class FastRandom : System.Random
    {
        public FastRandom(int seed) : base(seed)
        { }
    }
}
