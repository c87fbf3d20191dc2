using System.Collections.Generic;

namespace NorbeRo
{
    public static class TAGreader
    {
        /// <summary>
        /// Each top-level tag in order, with the text between its open tag and its matching close
        /// tag; tags nested inside stay in that text. Text between tags is skipped, and reading
        /// stops at a tag that is never closed.
        /// </summary>
        public static void ReadAllTopLevelTAGS_fromString(string allTagsStr, out List<SingleTAG> topLevelTags)
        {
            topLevelTags = new List<SingleTAG>();

            int curIndex = 0;
            while (true)
            {
                int openTagStart = allTagsStr.IndexOf('<', curIndex);
                if (openTagStart < 0)
                    break;
                int openTagEnd = allTagsStr.IndexOf('>', openTagStart);
                if (openTagEnd < 0)
                    break;

                string tagName = allTagsStr.Substring(openTagStart + 1, openTagEnd - openTagStart - 1);
                string closeTag = "</" + tagName + ">";

                int closeTagStart = GetIndexOfMatchingCloseTAG(allTagsStr, tagName, openTagEnd + 1);
                if (closeTagStart < 0)
                    break;

                topLevelTags.Add(new SingleTAG()
                {
                    m_tagName = tagName,
                    m_tagData = allTagsStr.Substring(openTagEnd + 1, closeTagStart - openTagEnd - 1)
                });

                curIndex = closeTagStart + closeTag.Length;
            }
        }

        /// <summary>
        /// Counts same-named tags opened inside, so &lt;A&gt;&lt;A&gt;&lt;/A&gt;&lt;/A&gt; closes
        /// at the last &lt;/A&gt;; -1 when the tag is never closed.
        /// </summary>
        static int GetIndexOfMatchingCloseTAG(string allTagsStr, string tagName, int searchFromIndex)
        {
            string openTag = "<" + tagName + ">";
            string closeTag = "</" + tagName + ">";
            int depth = 1;

            while (true)
            {
                int closeTagStart = allTagsStr.IndexOf(closeTag, searchFromIndex);
                if (closeTagStart < 0)
                    return -1;

                int nestedOpenTagStart = allTagsStr.IndexOf(openTag, searchFromIndex);
                if (nestedOpenTagStart >= 0 && nestedOpenTagStart < closeTagStart)
                {
                    depth++;
                    searchFromIndex = nestedOpenTagStart + openTag.Length;
                    continue;
                }

                depth--;
                if (depth == 0)
                    return closeTagStart;

                searchFromIndex = closeTagStart + closeTag.Length;
            }
        }
    }
}
