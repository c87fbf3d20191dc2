namespace NorbeRo
{
    public enum XML_TAG_FORMAT
    {
        SINGLE_LINE_withNewLineTerminator,  // <TAG>contents</TAG> and a new line
        TAGS_ABOVE_AND_BELOW                // open tag alone on a line, contents tab-indented below, then the close tag alone on a line
    };

    public static class TAGwriter
    {
        public static string WriteTAG_openCloseAndContents_withNewLines_andTabs(string tagName, string contents, XML_TAG_FORMAT tagFormat)
        {
            string openTag = "<" + tagName + ">";
            string closeTag = "</" + tagName + ">";

            if (tagFormat == XML_TAG_FORMAT.TAGS_ABOVE_AND_BELOW)
            {
                // Nested tags end up one tab deeper than the tag that holds them.
                string indentedContents = StringFuncs.MultiLineTabIndent(contents);
                return openTag + "\r\n" + StringFuncs.AddNewLineEnding_ofNotAlready(indentedContents) + closeTag + "\r\n";
            }

            return openTag + contents + closeTag + "\r\n";
        }
    }
}
