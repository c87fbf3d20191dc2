namespace NorbeRo
{
    /// <summary>
    /// One tag as TAGreader found it: its name and the raw text between its open and close tags,
    /// nested tags included.
    /// </summary>
    public class SingleTAG
    {
        public string m_tagName = "";
        public string m_tagData = "";
    }
}
