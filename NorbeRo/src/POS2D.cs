namespace NorbeRo
{
    /// <summary>
    /// A 2D position; a struct, so CRect fills the caller's copy through ref.
    /// </summary>
    public struct POS2D
    {
        public double x, y;
    }
}
