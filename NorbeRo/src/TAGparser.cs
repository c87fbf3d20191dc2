using System.Collections.Generic;

namespace NorbeRo
{
    public static class TAGparser
    {
        /// <summary>
        /// The data of the first tag named tagName; false, with "", when there is none.
        /// </summary>
        public static bool GetMatchingTAGdata_asString(List<SingleTAG> tags, string tagName, out string tagData)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i].m_tagName == tagName)
                {
                    tagData = tags[i].m_tagData;
                    return true;
                }
            }

            tagData = "";
            return false;
        }

        /// <summary>
        /// As GetMatchingTAGdata_asString, then read as an integer; false, with -99, when there is
        /// no such tag or its data is no integer.
        /// </summary>
        public static bool GetMatchingTAGdata_asInteger(List<SingleTAG> tags, string tagName, out int tagValue)
        {
            tagValue = -99;

            string tagData;
            if (GetMatchingTAGdata_asString(tags, tagName, out tagData) == false)
                return false;

            return StringFuncs.GetIntFromString(tagData, out tagValue);
        }
    }
}
