namespace NorbeRo
{
    /// <summary>
    /// Plain logger: each line is kept, with its colour and time, in the logger's own
    /// ScreenMessageList, so a caller can read back what was logged.
    /// </summary>
    public class CLoggingBase
    {
        public ScreenMessageList m_screenMessageList = new ScreenMessageList();

        public virtual void WriteLog(TextColour textColour, string logStr)
        {
            m_screenMessageList.AddScreenMessage(logStr, textColour);
        }
    }
}
