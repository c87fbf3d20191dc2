/*
 * Wraps a public list of strings; the two-argument constructor starts it with those two strings in
 * order.
 */
using System.Collections.Generic;

namespace NorbeRo
{
    public class StringList
    {
        public List<string> strings = new List<string>();

        public StringList()
        { }

        public StringList(string str1, string str2)
        {
            strings.Add(str1);
            strings.Add(str2);
        }

        
    }
}
