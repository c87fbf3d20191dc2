namespace NorbeRo
{
    /// <summary>
    /// The colour a logged or screen message is shown in; black is the default (0) colour.
    /// </summary>
    public enum TextColour { black, red };
}
