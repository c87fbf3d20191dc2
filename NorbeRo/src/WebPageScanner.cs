namespace NorbeRo
{
    public class WebPageScanner
    {
        public WebPageScanner()
        { }

        /// <summary>
        /// Any address WebRequest takes: http, https or file://. On failure text is "".
        /// </summary>
        public static bool GetAllWebpageText(string url, out string text)
        {
            text = "";
            return CCommon.GetWebURLfile_asString(url, null, ref text);
        }
    }
}
