/*
 * Matches a search string against a format containing {n} or %d placeholders and pulls out the
 * numbers at the placeholder positions, like a simple sscanf. ScanArgsStringForInts and
 * ScanSearchStringForInts split the format and the search string into lists of STRINGBLOCK
 * entries, text and value blocks, and both use IsNum to decide what counts as part of a number.
 * Scan then requires the two lists to have the same length and each pair of blocks to agree, and
 * it collects the search values found at placeholder blocks. The int and double overloads differ
 * only in whether a '.' between digits joins a number.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NorbeRo
{
    public class CSscanf
    {
        /// <summary>
        /// One piece of a split string, either a run of literal text or a number. A value block
        /// made for a placeholder keeps str empty and val at -99, while one made from a number in a
        /// string holds its characters in str and their parsed value in val.
        /// </summary>
        public class STRINGBLOCK
        {
            public bool m_bIsVALUEblock;
            public double val = -99;
            public int length;
            public string str = "";

            /// <summary>
            /// A placeholder's value block matches any value, and a number in the format's text only
            /// the same number; text blocks must be equal exactly.
            /// </summary>
            public static bool AreBlocksTheSame(STRINGBLOCK block1,
                                         STRINGBLOCK block2)
            {
                if (block1.m_bIsVALUEblock != block2.m_bIsVALUEblock)
                    return false;

                if (block1.m_bIsVALUEblock)
                    return block1.str.Length == 0 || block2.str.Length == 0 || string.Equals(block1.str, block2.str);  // a placeholder's val block holds no text, so any val matches it

                // Only text blocks reach here, and their length was set to str.Length when they
                // were built.
                if (block1.length != block2.length)
                    return false;

                return string.Equals(block1.str, block2.str);
            }
        }

        /// <summary>
        /// Turns each brace, one character that IsNum accepts, brace sequence into %d, so "T={0}C"
        /// becomes "T=%dC". A placeholder with more than one character inside the braces, such as
        /// {10}, is left as text.
        /// </summary>
        protected static string ReplaceCSharpArgsFormatingWithLegacyFormatting(ref string inStr, bool bScanningDoubles)
        {
            StringBuilder strBuilder = new StringBuilder();

            for (int ii = 0; ii < inStr.Length; ii++)
            {
                if (ii < inStr.Length - 2 &&
                   inStr[ii] == '{' &&
                   IsNum(ref inStr, ii + 1, bScanningDoubles) &&  // can be -ve
                   inStr[ii + 2] == '}')
                {
                    strBuilder.Append("%d");
                    ii += 2;
                }
                else
                {
                    strBuilder.Append(inStr[ii]);
                }
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Splits the format into alternating text and value blocks and returns the number of value
        /// blocks. Two adjacent %d give two value blocks with no text between. Numbers in the text
        /// are split off as the search string's are, holding their digits.
        /// </summary>
        protected static int ScanArgsStringForInts(ref string argsStr,
                                            ref List<STRINGBLOCK> argsStringStructure, bool bScanningDoubles)
        {
            // argsStr is replaced through ref with its %d form.
            argsStr = ReplaceCSharpArgsFormatingWithLegacyFormatting(ref argsStr, bScanningDoubles);

            int count = 0;
            int pos = 0;
            bool bExit = false;

            string targetStr = "%d";
            while (!bExit && pos < argsStr.Length)
            {
                int targetPos = argsStr.IndexOf(targetStr, pos);

                if (targetPos >= 0)
                {
                    // name block?
                    if (targetPos - pos > 0)
                    {
                        string textStr = argsStr.Substring(pos, targetPos - pos);
                        // Text between placeholders goes through the same splitter as the search
                        // string, so a number written in the format, like the 2 in "x2=%d",
                        // becomes a value block that must match exactly.
                        ScanSearchStringForInts(ref textStr, ref argsStringStructure, bScanningDoubles);
                    }

                    // val block
                    STRINGBLOCK valBlock = new STRINGBLOCK();
                    valBlock.m_bIsVALUEblock = true;
                    argsStringStructure.Add(valBlock);

                    count++;

                    pos = targetPos + 2;
                }
                else
                {
                    bExit = true;

                    if (argsStr.Length - pos > 0)
                    {
                        string textStr = argsStr.Substring(pos, argsStr.Length - pos);
                        ScanSearchStringForInts(ref textStr, ref argsStringStructure, bScanningDoubles);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Decides whether the character at pos belongs to a number: a digit, a '-' directly
        /// followed by a digit, or, when scanning doubles, a '.' with a digit on each side. So in
        /// "a-5" the '-' counts and in "a-b" it does not, and in int mode "1.5" splits into 1, "."
        /// and 5. pos must be a valid index.
        /// </summary>
        protected static bool IsNum(ref string inStr, int pos, bool bScanningDoubles)
        {
            char c = inStr[pos];

            if (c >= '0' && c <= '9')
                return true;

            if (c == '-' &&
                pos < inStr.Length - 1)
            {
                char c2 = inStr[pos + 1];

                if (c2 >= '0' && c2 <= '9')
                    return true;
            }

            if (bScanningDoubles && 
                c == '.' &&
                pos > 0 &&
                pos < inStr.Length - 1)
            {
                char before = inStr[pos - 1];
                char after = inStr[pos + 1];

                if (after >= '0' && after <= '9' &&
                    before >= '0' && before <= '9')
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Splits the search string into alternating text and number runs. A '-' inside a run
        /// counts too, so "3-4" forms one run; its conversion throws, the catch ends the scan, and
        /// the blocks are cleared so that nothing matches.
        /// </summary>
        protected static int ScanSearchStringForInts(ref string searchStr,
                                     ref List<STRINGBLOCK> searchStringStructure, bool bScanningDoubles)
        {
            int numFound = 0;

            try
            {
                int lastPos = 0;

                string numStr = "";

                if (searchStr.Length > 0)
                {
                    // 0 = found num
                    // 1 = non number
                    int lookingFor = 1;
                    // The state is taken from the first character, so a string that begins with a
                    // number opens straight into a value run with numStr still empty.
                    if (IsNum(ref searchStr, 0, bScanningDoubles))
                        lookingFor = 0;

                    for (int ii = 0; ii < searchStr.Length; ii++)
                    {
                        char c = searchStr[ii];
                        if (lookingFor == 0)
                        {
                            if (IsNum(ref searchStr, ii, bScanningDoubles))
                            {
                                numStr += searchStr[ii];
                            }
                            else
                            {
                                STRINGBLOCK valBlock = new STRINGBLOCK();
                                valBlock.m_bIsVALUEblock = true;
                                // A number run ends at the first character IsNum rejects, and that
                                // character starts the next text run, so value blocks always have
                                // at least one text block between them. For "T=25C" the blocks are
                                // text "T=", value 25 and text "C".
                                valBlock.val = System.Convert.ToDouble(numStr, CultureInfo.InvariantCulture);
                                valBlock.str = numStr;
                                searchStringStructure.Add(valBlock);
                                numFound++;

                                lastPos = ii;
                                lookingFor = 1;
                            }
                        }
                        else if (lookingFor == 1)
                        {
                            if (IsNum(ref searchStr, ii, bScanningDoubles))
                            {
                                // write outstanding block
                                if (ii - lastPos > 0)
                                {
                                    STRINGBLOCK strBlock = new STRINGBLOCK();
                                    strBlock.m_bIsVALUEblock = false;
                                    strBlock.length = ii - lastPos;
                                    strBlock.str = searchStr.Substring(lastPos, strBlock.length);
                                    searchStringStructure.Add(strBlock);
                                }

                                lastPos = ii;
                                lookingFor = 0;
                                // The run restarts from this character, and later characters are
                                // appended in the lookingFor == 0 branch.
                                numStr = searchStr[ii] + "";
                            }
                        }
                    }

                    // write outstanding block
                    if (lastPos < searchStr.Length)
                    {
                        if (lookingFor == 1)
                        {
                            STRINGBLOCK strBlock = new STRINGBLOCK();
                            strBlock.m_bIsVALUEblock = false;
                            strBlock.length = searchStr.Length - lastPos;
                            strBlock.str = searchStr.Substring(lastPos, strBlock.length);
                            searchStringStructure.Add(strBlock);
                        }
                        else
                        {
                            STRINGBLOCK valBlock = new STRINGBLOCK();
                            valBlock.m_bIsVALUEblock = true;
                            valBlock.val = System.Convert.ToDouble(numStr, CultureInfo.InvariantCulture);
                            valBlock.str = numStr;
                            searchStringStructure.Add(valBlock);

                            numFound++;
                        }
                    }
                }
            }
            catch
            {
                // Clears the whole list passed in, including blocks that earlier calls added to
                // it, while numFound keeps the count reached before the throw.
                searchStringStructure.Clear();
            }

            return numFound;
        }

        /// <summary>
        /// Calls the shared Scan in integer mode and copies the results, truncated to int, into
        /// intList, which is cleared even when nothing matches. For example, Scan("T=25C",
        /// "T={0}C", ref list) fills list with [25] and returns 1.
        /// </summary>
        public static int Scan(string searchString, string formatString, ref List<int> intList)
        {
            List<double> doubleList = new List<double>();
            int numFound = Scan(ref searchString, ref formatString, ref doubleList, false);

            intList.Clear();
            for (int ii = 0; ii < doubleList.Count; ii++)
            {
                int i = (int)doubleList[ii];
                intList.Add(i);
            }

            return numFound;

        }

        /// <summary>
        /// In this mode the search string may hold decimals such as 2.5, and the values go straight
        /// into doubleList.
        /// </summary>
        public static int Scan(ref string searchString, string formatString, ref List<double> doubleList)
        {
            return Scan(ref searchString,ref formatString, ref doubleList, true);
        }

        /// <summary>
        /// Returns the number of placeholders in the format when every block matches, and 0
        /// otherwise.
        /// </summary>
        protected static int Scan(ref string searchString, ref string formatString, ref List<double> doubleList, 
            bool bScanningDoubles)
        {
            // Returns 0 here and at the quick reject without clearing doubleList.
            if (searchString.Length == 0 || formatString.Length == 0)
                return 0;

            // Quick reject: unless the format begins with a brace or %d, the first characters
            // must match.
            if (formatString[0] != '{' && formatString[0] != '%' &&
               searchString[0] != formatString[0])
                return 0;

            doubleList.Clear();

            #region scan format for ints

            List<STRINGBLOCK> formatStringStructure = new List<STRINGBLOCK>();
            int numExpectedMatches = ScanArgsStringForInts(ref formatString, ref formatStringStructure, bScanningDoubles);

            #endregion scan format for ints

            #region scan search string for ints

            List<STRINGBLOCK> searchStringStructure = new List<STRINGBLOCK>();
            ScanSearchStringForInts(ref searchString, ref searchStringStructure, bScanningDoubles);

            #endregion scan search string for ints

            #region match the search string components with the args string components

            // Any difference in block count, including a search string whose blocks were cleared
            // by a failed conversion, means no match.
            if (formatStringStructure.Count != searchStringStructure.Count)
                return 0;

            // Reached only when both splits ended up empty.
            if (formatStringStructure.Count == 0)
                return 0;

            // Blocks are compared by position and must be of the same kind, and since search value
            // blocks never sit next to each other, a format with two adjacent placeholders never
            // matches. A mismatch part way returns 0 with the values saved so far left in
            // doubleList.
            for (int ii = 0; ii < formatStringStructure.Count; ii++)
            {
                if (!STRINGBLOCK.AreBlocksTheSame(searchStringStructure[ii],
                                                  formatStringStructure[ii] ))
                    return 0;

                // save the result
                if (formatStringStructure[ii].m_bIsVALUEblock && formatStringStructure[ii].str.Length == 0)
                {
                    double d = searchStringStructure[ii].val;
                    doubleList.Add(d);
                }
            }

            #endregion match the search string components with the args string components

            // Equals the number of values added to doubleList, because each %d made one empty-str
            // value block and all of them matched.
            return numExpectedMatches;
        }
    }
}
