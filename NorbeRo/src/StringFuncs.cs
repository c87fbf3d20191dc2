/*
 * Static string helpers for the program: number parsing that reports failure through a bool
 * instead of throwing, trimming and line-ending normalisation, prefix and key=value extraction,
 * and ordering of names that contain numbers. Line reading works as a chain:
 * GetSingleLineStringDataFromFile and WholeFileStringToLinesList call GetNextMessageLine, which
 * moves an index held by the caller and increments the static m_debugCounter on every call.
 * Number-aware sorting runs from GetListSortedAlphabetically_andByInternalFullNumber into
 * AdjustListOrder_whereTheresAmatchExceptForNumberDifference, which compares neighbouring names
 * first by the text before the first digit and then by their first whole number. Strings are
 * returned as new values; only the ref parameters and lists handed to AdjustListOrder are changed
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NorbeRo
{
    public class StringFuncs
    {
        /// <summary>
        /// Incremented by GetNextMessageLine on each call; nothing in this class reads it.
        /// </summary>
        public static int m_debugCounter = 0;

        /// <summary>
        /// int.Parse throws on null, on text that isn't an integer, or on a value outside int
        /// range, and each of these is caught and reported as false. Example: "42" gives true and
        /// 42, while "4.2" gives false and -99.
        /// </summary>
        public static bool GetIntFromString(string str, out int resultVal)
        {
            resultVal = -99;

            try
            {
                resultVal = int.Parse(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works like GetIntFromString but uses double.Parse, which follows the current culture's
        /// number format, so "1.5" can fail where a comma is the decimal separator.
        /// </summary>
        public static bool GetDoubleFromString(string str, out double resultVal)
        {
            resultVal = -99.0;

            try
            {
                resultVal = double.Parse(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Pass -99 as numToRead to accept any count. Example: "1, 2,3" with 3 gives {1,2,3},
        /// because each part is trimmed before parsing; with 2 it returns false before values is
        /// touched. A part that fails to parse returns false after values has already been replaced
        /// by the new, partly filled array.
        /// </summary>
        public static bool ReadCommaSeperatedIntsFromString(string inputStr, int numToRead, ref int[] values)
        {
            string[] strArr = inputStr.Split(',');
            if (numToRead != -99)
            {
                if (strArr.Length != numToRead)
                {
                    return false;
                }
            }

            // The size is the number of parts, or the required count, which must equal the number
            // of parts by this point.
            values = new int[numToRead == -99 ? strArr.Length : numToRead];
            for (int i = 0; i < values.Length; i++)
            {
                if (strArr.Length > i)
                {
                    string str = strArr[i].Trim();
                    int num = 0;
                    try
                    {
                        num = int.Parse(str);
                        values[i] = num;
                    }
                    catch
                    {
                        return false;
                    }
                }

            }
            return true;
        }


        /// <summary>
        /// Builds a composite format string for string.Format. Example: 3 runs the loop for i = 1
        /// and 2, giving "{0:0.0" + "00" + "}" = "{0:0.000}", which pads and rounds to three
        /// decimals.
        /// </summary>
        public static string GetDoubleFormatterString_toNdecimalPlaces(int numDecimalPlaces)
        {
            // allow 0 dec-places output
            if (numDecimalPlaces <= 0)
            {
                return "{0}";
            }
            string retStr = "{0:0.0";
            for (int i = 1; i < numDecimalPlaces; i++)
            {
                retStr += "0";
            }
            retStr += "}";

            return retStr;
        }

        /// <summary>
        /// tab indent's whole string INCLUDING FIRST LINE
        /// </summary>
        /// <param name="inStr"></param>
        /// <returns></returns>
        public static string MultiLineTabIndent(string inStr)
        {
            string retStr = "";

            retStr += "\t"; // indent first line

            for (int i = 0; i < inStr.Length; i++)
            {
                char ch = inStr[i];
                retStr += ch;

                if (ch == '\n')
                {
                    if (i < inStr.Length - 1)
                    {
                        retStr += "\t";
                    }
                }
            }
            return retStr;

        }

        /// <summary>
        /// Only a final '\n' counts as an ending, so "x\r" becomes "x\r\r\n"; empty input stays
        /// empty and gets no line break.
        /// </summary>
        public static string AddNewLineEnding_ofNotAlready(string inStr)
        {
            if (inStr.Length == 0)
            {
                return "";
            }

            if (inStr[inStr.Length - 1] == '\n')
            {
                return inStr;
            }
            else
            {
                return inStr += "\r\n";
            }            
        }

        /// <summary>
        /// Scans inward from both ends past ' ', '\t', '\r' and '\n'. Example: "  ab \r\n" stops at
        /// indexes 2 and 3, giving "ab". For empty input startIndex 0 is greater than endIndex -1,
        /// so the empty result is returned.
        /// </summary>
        public static string Trim_surroundingSpaceTabsAndNewlines(string inStr)
        {
            int startIndex = 0;
            for (; startIndex < inStr.Length; startIndex++)
            {
                if (IsChar_spaceTabOrNewLine(inStr[startIndex]) == false)
                {
                    break;
                }
            }
            int endIndex = inStr.Length - 1;
            for (; endIndex >= 0; endIndex--)
            {
                if (IsChar_spaceTabOrNewLine(inStr[endIndex]) == false)
                {
                    break;
                }
            }

            // string holds only spaces, tabs or newlines (eg "\n")
            if (startIndex > endIndex)
            {
                return "";
            }

            return inStr.Substring(startIndex, endIndex - startIndex + 1);
        }

        public static bool IsChar_spaceTabOrNewLine(char ch)
        {
            return ((ch == ' ') || (ch == '\t') || (ch == '\r') || (ch == '\n'));
        }

        /// <summary>
        /// Ensures the string ends in exactly one "\r\n" by first stripping any run of trailing
        /// '\r' and '\n'. Example: "abc\n\n" becomes "abc\r\n", "ab\r\n" is returned as it is, and
        /// "\n\r" becomes just "\r\n".
        /// </summary>
        public static string GetStringAdjustedToEndIn_slashR_plus_slashN(string inStr)
        {
            if (inStr.Length == 0) return "\r\n";         // special case                        
            // A lone '\r' or '\n' is replaced rather than kept, so "\n" also gives "\r\n".
            if (inStr.Length == 1)
            {
                if(inStr[0] == '\r' || inStr[0] == '\n')
                {
                    return "\r\n";
                }
                else
                {
                    return inStr + "\r\n";
                }
            }

            // IF use 2 special case above, then here will not triggered err: System.ArgumentOutOfRangeException"
            if (inStr[inStr.Length - 2] == '\r' && inStr[inStr.Length - 1] == '\n')
            {
                return inStr;

            }
            else
            {
                string tempStr = inStr;
                bool bString_done = false;
                while (tempStr.Length > 0 && bString_done == false)
                {
                    if (tempStr[tempStr.Length - 1] == '\r' || tempStr[tempStr.Length - 1] == '\n')
                    {
                        tempStr = tempStr.Substring(0, tempStr.Length - 1);
                    }
                    else
                    {
                        bString_done = true;
                    }
                }
                return tempStr + "\r\n";
            }
        }

        /// <summary>
        /// Returns the text before the first digit, or the whole string if it has none, so
        /// "item12b" gives "item". DoStringsHaveSameStartText_beforeAnyNumber compares names by
        /// this prefix.
        /// </summary>
        public static string GetStartOfString_beforeAnyNumericChar(string inStr)
        {
            string retStr = "";
            for (int i = 0; i < inStr.Length; i++)
            {
                char theChar = inStr[i];

                if (theChar >= '0' && theChar <= '9')
                {
                    return retStr;
                }
                else
                {
                    retStr += theChar;
                }
            }
            return retStr;
        }

        /// <summary>
        /// NOT including underscores or decimal-points
        /// </summary>
        /// <param name="inStr"></param>
        /// <param name="initialNumberStr"></param>
        public static void GetPositiveIntegerStringFromStartOfString(string inStr, out string initialNumberStr)
        {
            string retStr = "";
            for (int i = 0; i < inStr.Length; i++)
            {
                char theChar = inStr[i];

                if (theChar < '0' || theChar > '9')
                {
                    break;
                }

                retStr += theChar;
            }
            initialNumberStr = retStr;
        }

        /// <summary>
        /// On success outStr starts at the first digit, so "ab12c" gives "12c".
        /// </summary>
        public static bool RemoveNonNumericCharsFromStartOfString(string inStr, out string outStr)
        {            
            for (int i = 0; i < inStr.Length; i++)
            {
                char theChar = inStr[i];

                if (theChar >= '0' && theChar <= '9')
                {
                    // found a numeric char
                    // remove all chars BEFORE this                    
                    outStr = inStr.Substring(i, inStr.Length - i);                    
                    return true;
                }
            }
            // no numeric char in string
            outStr = ""; // empty out, but unchanged inStr
            return false;
        }

        /// <summary>
        /// Chains the two helpers above: "v3.10" is cut to "3.10" and then to "3", because '.' ends
        /// the run of digits.
        /// </summary>
        public static void GetFirstPositiveInteger_fromWithinString(string inStr, out string numberStr)
        {
            string tempStr;
            if (RemoveNonNumericCharsFromStartOfString(inStr, out tempStr))
            {
                GetPositiveIntegerStringFromStartOfString(tempStr, out numberStr);
            }
            else
            {
                numberStr = "";
            }
        }

        /// <summary>
        /// Example: "12ab" gives "ab", input made only of digits gives "", and input that does not
        /// start with a digit comes back whole.
        /// </summary>
        public static string GetStringWithAnyLeadingNumericCharsRemoved(string inStr)
        {
            // find first INDEX of a non-numeric char
            int index = 0;
            for (; index < inStr.Length && IsNumericChar(inStr[index]); index++) ;
            
            // return string from there on
            return inStr.Substring(index, inStr.Length - index);
        }

        /// <summary>
        /// Example: "ab12c" gives "12c", and a string with no digit gives "".
        /// </summary>
        public static string GetStringWithAnyLeadingNONnumericCharsRemoved(string inStr)
        {
            // find first INDEX of a numeric char
            int index = 0;
            for (; index < inStr.Length && (IsNumericChar(inStr[index]) == false); index++) ;

            // return string from there on
            return inStr.Substring(index, inStr.Length - index);
        }


        public static bool IsNumericChar(char theChar)
        {
            return (theChar >= '0' && theChar <= '9');
        }

        /// <summary>
        /// Any value other than exactly 1, including 0 and negatives, gets the plural "s".
        /// </summary>
        public static string Return_S_ifNotOne(int val)
        {
            if (val == 1)
            {
                // singular, NO "s"
                return "";
            }
            else return "s";// plural
        }

        /// <summary>
        /// The line must be strictly longer than the expected start, so "NAME=x" with "NAME=" gives
        /// "x" and true, but "NAME=" on its own gives false. On false the out value is the literal
        /// "notFound", not "".
        /// </summary>
        public static bool GetSecondPartOfLine_afterInitialTAG(string str, string expectedLineStart, out string secondPartOfLineText)
        {
            if (str.Length > expectedLineStart.Length)
            {
                string firstPartOfLine = str.Substring(0, expectedLineStart.Length);
                if (expectedLineStart == firstPartOfLine)
                {
                    // line starts with the expected text
                    string secondPart = str.Substring(firstPartOfLine.Length,
                        str.Length - firstPartOfLine.Length);
                    secondPartOfLineText = secondPart;
                    return true;
                }
            }
            // else couldn't extract
            secondPartOfLineText = "notFound";
            return false;
        }


        /// <summary>
        /// A new array is returned on every call, so a caller can change it without affecting later
        /// calls.
        /// </summary>
        public static char[] GetWordSeperatingChars()
        {
            return new char[] { ' ', ',', '-', '_', '.' };
        }

        public static bool IsChar_aWordSeperatingChar(char theChar)
        {
            char[] chWordSepCharArr = StringFuncs.GetWordSeperatingChars();
            for (int i = 0; i < chWordSepCharArr.Length; i++)
            {
                if (theChar == chWordSepCharArr[i])
                {
                    return true;
                }
            }
            return false;
        }

        public static bool DoesStringContainExactlyTwoSeperatedWords(string inStr, out string str1, out string str2)
        {
            char[] seperatorChars = GetWordSeperatingChars();
            return DoesStringContainExactly_twoSeperatedWords(inStr, out str1, out str2, seperatorChars);
        }

        /// <summary>
        /// Split leaves empty parts for leading, trailing or doubled separators, and these are
        /// dropped before counting. Example: "first, second" splits into "first", "" and "second",
        /// which leaves two words and gives true. "a-b-c" leaves three words and "ab" gives a
        /// single part, so both return false with empty outputs.
        /// </summary>
        public static bool DoesStringContainExactly_twoSeperatedWords(string inStr, 
            out string str1, out string str2, char[] seperatorChars)
        {
            string[] strPossibleWords_arr = inStr.Split(seperatorChars);
            
            // WHEN MORE THAN 2 word - don't want string "this, stuff, exists" = CRASH
            if (strPossibleWords_arr.Length >= 2)            
            {
                // if chars at start or end, or double seperators, then MORE THAN 2 words hide in the str
                List<string> listOfArrayPart_thatHasContent = new List<string>();
                for (int i = 0; i < strPossibleWords_arr.Length; i++)
                {
                    if (strPossibleWords_arr[i].Length > 0)
                    {
                        // empty parts come from seperators at start or end, or double seperators
                        listOfArrayPart_thatHasContent.Add(strPossibleWords_arr[i]);
                    }
                }

                if (listOfArrayPart_thatHasContent.Count == 2)
                {
                    // trim seperators which might be at start or end of the 2 strings
                    string word1 = listOfArrayPart_thatHasContent[0];
                    word1 = word1.TrimStart(seperatorChars);
                    word1 = word1.TrimEnd(seperatorChars);
                    str1 = word1;

                    string word2 = listOfArrayPart_thatHasContent[1];
                    word2 = word2.TrimStart(seperatorChars);
                    word2 = word2.TrimEnd(seperatorChars);
                    str2 = word2;
                
                    return true;
                }
            }
            str1 = "";
            str2 = "";
            return false;
        }

        /// <summary>
        /// Counts the characters that are equal from index 0 up to the first difference, at most
        /// the shorter length. Example: "Hello" and "help" give 3 with bMatchCase true; with it
        /// false, each pair is compared after CCharFuncs.ToUpperCaseChar.
        /// </summary>
        public static int GetNumMatchingStartLetters(string str1, string str2, bool bMatchCase)
        {
            int numLetters = 0;
            int len = Math.Min(str1.Length, str2.Length);
            for (int i = 0; i < len; i++)
            {
                bool bDoneLoop = false;
                if (bMatchCase == true)
                {
                    if (str1[i] == str2[i])
                    {
                        numLetters++;
                        bDoneLoop = true;
                    }
                }
                else
                {
                    if (CCharFuncs.ToUpperCaseChar(str1[i]) == CCharFuncs.ToUpperCaseChar(str2[i]))
                    {
                        numLetters++;
                        bDoneLoop = true;
                    }
                }

                if (bDoneLoop == false)
                {
                    break;
                }
            }
            return numLetters;
        }

        public static string StringLeft(string str, int length)
        {
            // make sure sub-string length is not longer than we are, or C# casts a wobbly
            return str.Substring(0, Math.Min(length, str.Length));
        }

        /// <summary>
        /// STOP at first char of '\0' (NULL-terminator)
        /// </summary>
        /// <param name="inStr"></param>
        /// <returns></returns>
        public static string GetString_withAnythingAfter_NULLchars_removed(string inStr)
        {
            // With no '\0' present, GetStringBeforeCharacter returns the input unchanged.
            string retStr = GetStringBeforeCharacter(inStr, '\0');
            return retStr;
        }

        /// <summary>
        /// Example: {1, 2, 3} with ", " gives "1, 2, 3", and an empty list gives "".
        /// </summary>
        public static string IntListToString(ref List<int> list, string seperatorStr)
        {
            StringBuilder retSB = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) // first number has no seperator
                {
                    retSB.Append(seperatorStr);
                }
                retSB.Append(list[i].ToString());
            }
            return retSB.ToString();
        }

        /// <summary>
        /// Parses each token separately and skips without error those that fail, including the
        /// empty tokens between adjacent separators. Because '-' is a separator, "3-5,x&lt;7" gives
        /// {3, 5, 7} and "-5" gives {5}.
        /// </summary>
        public static List<int> GetIntListFromString(string inString)
        {
            char[] charSeperators = new char[] { '.', ' ', ',', '-', '<' };
            string[] strArr = inString.Split(charSeperators);
            
            List<int> intList = new List<int>();

            foreach (var str in strArr)
            {
                int num;
                bool bSuccess = GetIntFromString(str, out num);
                if(bSuccess)
                {
                    intList.Add(num);
                }
            }

            return intList;

        }

        /// <summary>
        /// return true if successful
        /// </summary>
        /// <param name="str"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool C_CODE__GetIntFromString(string str, ref int val)
        {
            if (str.Length == 0)
            {
                return false;
            }

            bool bSuccess_parsingNumber;
            bool int_IsNegative_withMinusSignInStr = false;
            if (str[0] == '-')
            {
                int_IsNegative_withMinusSignInStr = true;
                bSuccess_parsingNumber = C_CODE__GetIntFromPositiveString(str.Substring(1), ref val);
            }
            else
            {
                bSuccess_parsingNumber = C_CODE__GetIntFromPositiveString(str, ref val);
            }

            if (int_IsNegative_withMinusSignInStr && bSuccess_parsingNumber)
            {
                // Negates only a parsed number, so on failure val keeps what the caller passed in.
                val = -val;
            }

            return bSuccess_parsingNumber;
        }

        /// <summary>
        /// Requires the first character to be a digit, so a leading sign or space is refused before
        /// int.Parse runs. "12a" throws FormatException, and a value above int.MaxValue throws
        /// OverflowException, which the general catch turns into false. val is written only after a
        /// successful parse.
        /// </summary>
        public static bool C_CODE__GetIntFromPositiveString(string str, ref int val)
        {
            if (str.Length == 0)
            {
                return false;
            }

            char theChar = str[0];

            if (theChar >= '0' && theChar <= '9')  // is arrayChar a numeric digit??
            {
                try
                {
                    int newVal;

                    newVal = int.Parse(str); // convert to integer

                    val = newVal;
                    
                    return true;

                }                
                catch (FormatException)
                {
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            else  // arrayChar is not a numeric digit
            {
                return false;
            }

        }

        /// <summary>
        /// Example: "Size (large)" gives "Size" after the trim; without a '(' the whole string
        /// comes back trimmed.
        /// </summary>
        public static string GetStringBeforeBracketPart(string inString)
        {
            string retStr = "";
            for (int i = 0; i < inString.Length; i++)
            {
                char theChar = inString[i];

                if (theChar != '(')
                {
                    retStr += theChar;
                }
                else
                {
                    break;
                }
            }
            retStr = retStr.Trim();
            return retStr;
        }


        /// <summary>
        /// Every match is replaced, not just the first.
        /// </summary>
        public static string ReplaceAllInstancesOfChar(string inStr, char inChar, char outChar)
        {
            string retStr = "";
            for (int i = 0; i < inStr.Length; i++)
            {
                if (inStr[i] == inChar)
                {
                    retStr += outChar;
                }
                else
                {
                    retStr += inStr[i];
                }
            }
            return retStr;
        }

        /// <summary>
        /// Splits on strToRemove and rejoins the pieces with the replacement between them, so each
        /// match is swapped out. Example: "a.b.c", ".", "-" gives the pieces "a", "b" and "c" and
        /// the result "a-b-c"; with no match the single piece comes back unchanged.
        /// </summary>
        public static string ReplaceAllInstancesOfString(string srcString, 
            string strToRemove, string strToReplaceWith)
        {
            string[] strSeperatorsArr = new string[1];
            strSeperatorsArr[0] = strToRemove;
            string[] strTokensArr = srcString.Split(strSeperatorsArr, System.StringSplitOptions.None);

            string retStr = "";
            for (int i = 0; i < (strTokensArr.Length - 1); i++)
            {
                retStr = retStr + strTokensArr[i] + strToReplaceWith;
            }
            // Split always returns at least one piece, so this index is valid even for empty
            // input.
            retStr += strTokensArr[strTokensArr.Length - 1];


            return retStr;
        }

        /// <summary>
        /// don't want to show all these chars to user
        ///   
        /// </summary>        
        /// <returns></returns>
        public static string ReplaceNewLineCharsWithCommas(string str)
        {
            string retStr = "";
            for (int i = 0; i < str.Length; i++)
            {
                // IF '\r' followed by '\n', just write 1
                if (i < str.Length - 1 && str[i] == '\r' && str[i + 1] == '\n')
                {
                    retStr = retStr + ",";
                    // Skips the pair's '\n' so it does not become a second comma.
                    i++;
                }
                // ELSE if single '\r' or '\n', write 1 char
                else if (str[i] == '\r' ||
                    str[i] == '\n')
                {
                    retStr = retStr + ",";
                }
                else
                {
                    retStr = retStr + str[i];
                }
            }
            return retStr;
        }

        /// <summary>
        /// Counts only '\n', so each "\r\n" counts once and a lone '\r' is not counted.
        /// </summary>
        public static int CountNewLineChars(string str)
        {
            int retVal = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '\n')
                {
                    retVal++;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Splits on the character and joins the pieces with nothing, which drops every instance:
        /// "a,b,,c" with ',' gives "abc".
        /// </summary>
        public static string GetStringWithAllCharInstancesRemoved(string srcString,
            char charToRemove)
        {
            string[] strSeperatorsArr = new string[1];
            strSeperatorsArr[0] = charToRemove.ToString();
            string[] strTokensArr = srcString.Split(strSeperatorsArr,
                System.StringSplitOptions.None);


            string retStr = "";
            for (int i = 0; i < strTokensArr.Length; i++)
            {
                retStr = retStr + strTokensArr[i];
            }
            return retStr;
        }

        /// <summary>
        /// give me a str
        /// if terminates, give me what happened before it
        /// if doesn't terminate, give me "noNullTerminator"
        ///    
        /// </summary>        
        /// <returns></returns>
        public static string NullTerminatedCharArr_toString(ref char[] charArr)
        {
            string retStr = "";
            bool bCharsTerminated = false;
            for (int i = 0; i < charArr.Length; i++)
            {
                if (charArr[i] != '\0')
                {
                    retStr += charArr[i];
                }
                else
                {
                    bCharsTerminated = true;
                    break;
                }
            }
            if (bCharsTerminated == true)
            {
                return retStr;
            }
            else
            {
                return "noNullTerminator";
            }
        }


        /// <summary>
        /// give me a char array
        /// if has a null terminator, return its length
        /// else return -99
        ///    
        /// </summary>        
        /// <returns></returns>
        public static int GetLengthOfNullTerminatedCharArr(ref char[] charArr)
        {
            for (int i = 0; i < charArr.Length; i++)
            {
                if (charArr[i] == '\0')
                {
                    return i;
                }
            }
            return -99;
        }


        /// <summary>
        /// Pads on the right one space at a time through the ref parameter; a string that is
        /// already long enough is left as it is.
        /// </summary>
        public static void MakeLineUpToMinLength_byAddingSpaceChars(ref string inStr, int minRequiredChars)
        {
            while (inStr.Length < minRequiredChars)
            {
                inStr = inStr + " ";
            }
        }

        /// <summary>
        /// zero-based index
        /// -99 if clicked on a seperator
        /// return 1 if click on 2nd column
        /// </summary>        
        /// <returns></returns>
        public static int GetColumnNumClickedOnLine(string lineStr, char seperatorChar, int charIndexClicked)
        {
            int columnNum = 0;
            bool bClickedOnASeperator = false;
            // Looks at every character up to and including the clicked one.
            for (int i = 0; i < lineStr.Length && i <= charIndexClicked; i++)
            {
                if (lineStr[i] == seperatorChar)
                {
                    bClickedOnASeperator = true;                    
                }
                else
                {
                    if (bClickedOnASeperator == true)
                    {
                        columnNum++;                        
                    }
                    bClickedOnASeperator = false; // can set false before or after incrementing, but must be false in both cases !!
                }
            }
            if (bClickedOnASeperator == true)
            {
                // The clicked character is a separator.
                return -99;
            }
            return columnNum;
        }

        /// <summary>
        /// i want to type "\r\n", have it display as new lines in C#        
        ///   
        /// </summary>        
        /// <returns></returns>
        public static string ConvertDoubleSlash_newLineChars_toCorrectFormat(string inStr)
        {
            string retStr = inStr.Replace("\\r\\n", "\r\n");
            retStr = retStr.Replace("\r\n", "\n");
            retStr = retStr.Replace("\\n", "\n");
            retStr = retStr.Replace("\n", "\r\n");

            return retStr;

        }


        /// <summary>
        /// Drops every occurrence of any listed character, wherever it appears in the string.
        /// </summary>
        public static string RemoveUnwantedChars(string inStr, char[] charArray)
        {
            string retStr = "";
            for (int i = 0; i < inStr.Length; i++)
            {
                bool bCharIsOK = true;
                for (int j = 0; j < charArray.Length; j++)
                {
                    if (inStr[i] == charArray[j])
                    {
                        bCharIsOK = false;
                        break;
                    }
                }

                if (bCharIsOK == true)
                {
                    retStr = retStr + inStr[i];
                }
            }
            return retStr;
        }
        /// <summary>
        /// Counts the trailing run of listed characters from the end and cuts it off with one
        /// Substring: "abc;;" with {';'} gives "abc", and a string made only of listed characters
        /// gives "".
        /// </summary>
        public static string RemoveUnwantedEndingChars(string inStr, char[] charArray)
        {
            int numEndCharsRemoved = 0;
            for (int i = inStr.Length - 1; i >= 0; i--)
            {
                bool bUnwantedChar = false;
                for (int j = 0; j < charArray.Length; j++)
                {
                    if (inStr[i] == charArray[j])
                    {
                        numEndCharsRemoved++;
                        bUnwantedChar = true;
                        break;
                    }
                }
                if (bUnwantedChar == false)
                {
                    break;
                }
            }
            return inStr.Substring(0, inStr.Length - numEndCharsRemoved);
        }

        /// <summary>
        /// Removes at most one copy: ";;a" with ';' gives ";a".
        /// </summary>
        public static string RemoveUnwantedStartChar(string inStr, char startChar)
        {
            // no crash if string len = 0 (need checking if string.lenght>0)
            if(inStr.Length>0 && inStr[0] == startChar)
            {
                return inStr.Substring(1, inStr.Length - 1);
            }
            else
            {
                return inStr;
            }
        }


        /// <summary>
        /// Empty input returns true, since no character breaks the rule.
        /// </summary>
        public static bool DoesStringContainONLYnewLineChars(string inStr)
        {
            for (int i = 0; i < inStr.Length; i++)
            {
                if (inStr[i] != '\r' && inStr[i] != '\n')
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// </summary>
        /// <param name="wholeMessage"></param>        
        /// <param name="startCharIndex"> starting at startCharIndex, try find a '\n' char '\r' is IGNORE, then
        /// return line with '\r' removed + startChar is set to FIRST '\n' ++ </param>
        /// <returns></returns>
        public static string GetNextMessageLine(ref string wholeMessage, ref int startCharIndex)
        {
            m_debugCounter++;
            int curCharIndex = startCharIndex;

            StringBuilder curLine = new StringBuilder();            

            if (curCharIndex >= wholeMessage.Length)
            {
                return "";
            }

            char cur = wholeMessage[curCharIndex];

            // The bounds test is needed as well as the newline test, because cur keeps the last
            // character once the index reaches the end.
            while (cur != '\n' &&
                   curCharIndex < wholeMessage.Length)
            {
                if (cur != '\r') // dont add '\r' char to retrieved 'cur Line'
                {
                    curLine.Append(cur);
                }

                curCharIndex++;

                if (curCharIndex < wholeMessage.Length)
                {
                    cur = wholeMessage[curCharIndex];
                }

            }
            curCharIndex++; // ++ to start at char AFTER THE '\n'

            // set POINTER to point to stop in the parent str
            startCharIndex = curCharIndex;

            return curLine.ToString();
        }

        /// <summary>
        /// Only the prefix is checked, so "widthX=5" also matches "width". On a match the text
        /// after the first '=' is returned with its spaces kept; with no match resultString is left
        /// untouched.
        /// </summary>
        public static bool GetSecondPartOfLine_afterEqualsSign(string lineStr, string leftString, 
            ref string resultString)
        {            
            if (string.Equals(StringFuncs.StringLeft(lineStr, leftString.Length), leftString))
            {
                resultString = StringFuncs.GetStringAfterEqualsSign(lineStr);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the whole file once, then walks its lines with GetNextMessageLine and returns the
        /// value from the first line whose start matches strBeforeData. The do-while checks at
        /// least one line even for an empty file. strForCaller is cleared first, so it is "" when
        /// no line matches.
        /// </summary>
        public static bool GetSingleLineStringDataFromFile(string filePath, string strBeforeData, 
            ref string strForCaller)
        {
            strForCaller = "";
            string wholeFile_string = FileIO.GetFileContentsAsString(filePath);
            int curCharIndex = 0;
            do
            {
                string curLineStr = StringFuncs.GetNextMessageLine(ref wholeFile_string, ref curCharIndex);
                
                string resultString = "";
                if (StringFuncs.GetSecondPartOfLine_afterEqualsSign(curLineStr, strBeforeData, ref resultString))
                {
                    // we found matching line
                    strForCaller = resultString; // OUT VAL                    
                    return true; //we found matching line
                }
            }
            while (curCharIndex < wholeFile_string.Length);

            return false;
        }

        public static string GetStringBeforeEqualsSign(string inString)
        {
            return GetStringBeforeCharacter(inString, '=');
        }

        public static string GetStringBeforeColon(string inString)
        {
            return GetStringBeforeCharacter(inString, ':');
        }

        /// <summary>
        /// Returns the text before the first searchChar, or the whole input when there is none:
        /// "key=val" with '=' gives "key".
        /// </summary>
        public static string GetStringBeforeCharacter(string inString, char searchChar)
        {
            int curIndex = 0;
            StringBuilder retString = new StringBuilder();

            for (; curIndex < inString.Length; curIndex++)
            {
                char ch = inString[curIndex];

                if (ch == searchChar)
                {
                    // stop at searchChar
                    return retString.ToString();
                }
                retString.Append(ch);
            }

            // not found
            return inString;
        }

        /// <summary>
        /// Returns everything after the first searchChar, or "" when it is absent. With
        /// bIgnoreSpaceChars every ' ' is dropped, not only leading ones, so "a = b c" with '='
        /// gives "bc"; tabs are kept.
        /// </summary>
        public static string GetStringAfterCharacter(string inString, char searchChar, bool bIgnoreSpaceChars)
        {
            bool bFoundChar = false;
            int charIndex = 0;
            while (bFoundChar == false && charIndex < inString.Length)
            {
                if (inString[charIndex] == searchChar)
                {
                    bFoundChar = true;
                }
                else
                {
                    charIndex++;
                }
            }
            if (bFoundChar == true)
            {
                // found searchChar
                string retStr = "";

                // start AFTER char
                for (int i = charIndex + 1; i < inString.Length; i++)
                {
                    if (bIgnoreSpaceChars == true)
                    {
                        if (inString[i] != ' ')
                        {
                            retStr += inString[i];
                        }
                    }
                    else
                    {
                        retStr += inString[i];
                    }
                }
                return retStr;
            }
            else
            {
                return "";
            }
        }

        public static string GetStringAfterEqualsSign(string inString)
        {
            // don't ignore space chars
            // need such spaces for: new table with columns, header from file is read etc...
            return GetStringAfterCharacter(inString, '=', false);
        }

        /// <summary>
        /// * only count to remove quotes at start and end, NOT internal multiple quotes
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        public static string GetStringWithStartAndEndQuotesRemoved(string inString)
        {
            if (inString.Length == 0)
            {
                return inString;
            }
            int nStrStart = 0;
            int strLength = inString.Length;
            if (inString[0] == '"')
            {
                nStrStart++;
                strLength--;
            }
            if (strLength > 0 && inString[inString.Length - 1] == '"')
            {
                strLength--;
            }
            return inString.Substring(nStrStart, strLength);
        }

        /// <summary>
        /// The text before '=' must match exactly, spaces included, so "title = x" does not match
        /// "title". The value is trimmed before its quotes are removed, so title="My doc" gives My
        /// doc.
        /// </summary>
        public static bool GetString_afterEqualsSign_containedInQuotes(string inString,
            string textBeforeEqualsSign, out string bitInQuotes)
        {
            // line start matches ??
            if (GetStringBeforeEqualsSign(inString) == textBeforeEqualsSign)
            {
                string afterEqualsSign = StringFuncs.GetStringAfterEqualsSign(inString).Trim();

                bitInQuotes = StringFuncs.GetStringWithStartAndEndQuotesRemoved(afterEqualsSign);

                return true;
            }
            bitInQuotes = "";
            return false;
        }


        /// <summary>
        /// Both strings must parse as int. result is -1, 0 or 1 by numeric order, or -99 with false
        /// when either parse fails. Example: "2" and "10" give -1, the opposite of their
        /// alphabetical order.
        /// </summary>
        public static bool CompareNumberStrings(string numStr1, string numStr2, out int result)
        {
            int num1, num2;
            if (GetIntFromString(numStr1, out num1) &&
                GetIntFromString(numStr2, out num2))
            {
                if (num1 < num2)
                {
                    result = -1;
                    return true;
                } 
                if(num1 > num2)
                {
                    result = 1;
                    return true;
                }
                else  // equal
                {
                    result = 0;
                    return true;
                }
            }
            else
            {
                result = -99;
                return false;
            }
        }



        public static int CompareStringssAlphabetically(string str1, string str2)
        {
            return string.Compare(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sorts a copy by ordinal order ignoring case, then corrects neighbouring names that share
        /// a prefix but differ in number. Example: "file10", "file2", "file1" sort alphabetically
        /// to "file1", "file10", "file2", and the adjusting pass swaps the last two, giving
        /// "file1", "file2", "file10". The input list is not changed.
        /// </summary>
        public static List<string> GetListSortedAlphabetically_andByInternalFullNumber(List<string> unsortedList)
        {
            List<string> retList = new List<string>(unsortedList);
            retList.Sort(CompareStringssAlphabetically);

            List<string> finalSortedList = new List<string>(retList);
            AdjustListOrder_whereTheresAmatchExceptForNumberDifference(finalSortedList, null);
            return finalSortedList;
        }

        public static bool DoStringsHaveSameStartText_beforeAnyNumber(string str1, string str2)
        {
            string str1StartOfStr = StringFuncs.GetStartOfString_beforeAnyNumericChar(str1);
            string str2StartOfStr = StringFuncs.GetStartOfString_beforeAnyNumericChar(str2);
            
            return (str1StartOfStr == str2StartOfStr);               
        }

        /// <summary>
        /// The numeric result decides only when both strings parse and differ. Equal numbers or a
        /// failed parse, such as the "" taken from a name with no digits, fall back to an ordinal
        /// ignore-case comparison of the full original strings.
        /// </summary>
        public static int GetResultOfNumberStringComparison(string numStr1, string numStr2, 
            string originalStr1, string originalStr2)
        {
            int numStrCompResult;
            if (CompareNumberStrings(numStr1, numStr2, out numStrCompResult))
            {
                if (numStrCompResult == 1 || numStrCompResult == -1)
                {
                    return numStrCompResult;
                }
                // ELSE EQUAL so do an alpha compare
            }

            // last resort:
            // iff no more info, do an alphabetical compare
            int result = string.Compare(originalStr1, originalStr2, StringComparison.OrdinalIgnoreCase);
            return result;
        }

        /// <summary>
        /// compare the numbers at the start of the strings,
        /// if no such numbers or they are equal, do an alphabetic compare (ignore case)
        ///  return: 0 if same, pos if str1 AFTER str2, neg if on str1 BEFORE str2
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static int CompareStringsUsingStartNumber(string str1, string str2)
        {
            // Example: "10a" and "9b" give 1 since 10 > 9, while "a" and "b" have no leading
            // number and fall back to alphabetical order.
            string startNum1, startNum2;
            StringFuncs.GetPositiveIntegerStringFromStartOfString(str1, out startNum1);
            StringFuncs.GetPositiveIntegerStringFromStartOfString(str2, out startNum2);

            int result = GetResultOfNumberStringComparison(startNum1, startNum2, str1, str2);
            return result;
        }

        /// <summary>
        /// search whole str for first number
        /// return num <0 if str 1BEFORE str2
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static int CompareStringsUsingFirstInternalNumber(string str1, string str2)
        {            
            // Uses the first run of digits anywhere in each string, so "file10" sorts after
            // "file9".
            string firstNumStr1;
            StringFuncs.GetFirstPositiveInteger_fromWithinString(str1, out firstNumStr1);

            string firstNumStr2;
            StringFuncs.GetFirstPositiveInteger_fromWithinString(str2, out firstNumStr2);
            
            int result = GetResultOfNumberStringComparison(firstNumStr1, firstNumStr2, str1, str2);
            return result;
        }

        /// <summary>
        /// objectsList (if given) is swapped in step with strList
        /// </summary>
        /// <param name="strList"></param>
        /// <param name="objectsList"></param>
        public static void AdjustListOrder_whereTheresAmatchExceptForNumberDifference(
            List<string> strList, List<object> objectsList)
        {
            // Repeated bubble passes swap neighbours only when they share the text before their
            // first digit and the first has the larger number; the passes stop once one makes no
            // swap. Names with different prefixes are never swapped, so only neighbours already
            // grouped together by the alphabetical sort are reordered. If objectsList is given
            // with a different count, the method returns without changing either list.
            if (objectsList != null)
            {
                if (strList.Count != objectsList.Count)
                {
                    return;
                }
            }

            bool bNoChange = false;
            while (bNoChange == false)
            {
                bool bChangeHappenedThisPass = false;

                for (int i = 0; i < strList.Count - 1; i++)
                {
                    string str1 = strList[i];
                    string str2 = strList[i + 1];

                    bool bMatchingStartStr = DoStringsHaveSameStartText_beforeAnyNumber(str1, str2);

                    if (bMatchingStartStr == true)              // if matching str1
                    {
                        int compResult = CompareStringsUsingFirstInternalNumber(str1, str2);
                        if (compResult > 0) // str2 BEFORE str1
                        {
                            // swap elements
                            string temp1 = strList[i];
                            strList[i] = strList[i + 1];
                            strList[i + 1] = temp1;

                            if(objectsList != null)
                            {
                                object temp2 = objectsList[i];
                                objectsList[i] = objectsList[i + 1];
                                objectsList[i + 1] = temp2;
                            }                                                      
                            bChangeHappenedThisPass = true;
                        }
                    }

                }
                if (bChangeHappenedThisPass == false)
                {
                    bNoChange = true;
                }
            }
        }


        /// <summary>
        /// Builds a new list holding the same string references, so adding or removing items in one
        /// list does not affect the other.
        /// </summary>
        public static List<string> GetStringListCopy(List<string> inList)
        {
            List<string> retList = new List<string>();

            for (int i = 0; i < inList.Count; i++)
            {
                retList.Add( inList[i] );
            }

            return retList;
        }

        public static List<string> StringArrToStringList(string[] strArray)
        {
            List<string> retList = new List<string>();
            for (int i = 0; i < strArray.Length; i++)
            {
                retList.Add(strArray[i]);
            }
            return retList;
        }



        /// <summary>
        /// Splits on '\n' through GetNextMessageLine, dropping '\r'. Example: "a\r\nb" gives {"a",
        /// "b"}; "a\n" gives only {"a"}, because the index reaches the end after the first line; ""
        /// gives {""}, since the first call runs before the end check.
        /// </summary>
        public static List<string> WholeFileStringToLinesList(string wholeFileStr)
        {
            List<string> stringList = new List<string>();
            int numCharsSinceLastLine = 0;
            bool bDoneWholeString = false;

            while (bDoneWholeString == false)
            {
                string curLine = StringFuncs.GetNextMessageLine(ref wholeFileStr, ref numCharsSinceLastLine);
                stringList.Add(curLine);

                // done?
                if (numCharsSinceLastLine >= wholeFileStr.Length)
                {
                    bDoneWholeString = true;
                }

            }
            return stringList;
        }

        /// <summary>
        /// Uses the string == operator, so the comparison is ordinal and case-sensitive.
        /// </summary>
        public static bool DoesStringListContainString(List<string> theStrList, string theStr)
        {
            for (int i = 0; i < theStrList.Count; i++)
            {
                if (theStrList[i] == theStr)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the order of mainList and any duplicates in it: {"a","b","a","c"} minus {"a"}
        /// gives {"b","c"}.
        /// </summary>
        public static List<string> SubstractStringList_fromStringList(List<string> mainList,
            List<string> listToSubtract)
        {
            List<string> retList = new List<string>();
            for (int i = 0; i < mainList.Count; i++)
            {
                string curStr = mainList[i];
                if (DoesStringListContainString(listToSubtract, curStr) == false)
                {
                    // main list - FROM list doesn't contain string as well
                    // so can ADD
                    retList.Add(curStr);
                }
            }
            return retList;
        }


        /// <summary>
        /// Puts ", " only between items; an empty list gives "".
        /// </summary>
        public static string GetStringList_asCommaSeperatedString(List<string> theList)
        {
            string retStr = "";
            for (int i = 0; i < theList.Count; i++)
            {
                retStr += theList[i];
                if (i < theList.Count - 1)
                {
                    retStr += ", ";
                }
            }
            return retStr;
        }

        /// <summary>
        /// relative URL's are prefixed with the root web URL
        /// </summary>
        /// <param name="theURL"></param>
        /// <param name="rootWebURL"></param>
        public static void ConvertRelativeWebURL_toFixedURL_ifIsntAlready(ref string theURL,
            string rootWebURL)
        {
            // Anything not starting with "http", which is checked case-sensitively so "HTTP..."
            // also counts, is treated as relative and gets the root as a prefix. Example:
            // "./img/a.png" with root "site" loses its "./", the root gains a '/', and the result
            // is "site/img/a.png".
            bool bConvertToFixed = false;
            if (theURL.Length < 4)
            {
                // A URL shorter than four characters cannot start with "http", so it is treated as
                // relative.
                bConvertToFixed = true;
            }
            else if (theURL.Substring(0, 4) != "http")
            {
                bConvertToFixed = true;
            }

            // convert
            if (bConvertToFixed == true)
            {
                // leading "./" in relative URL(eg "./images/myImage.png") cause issues
                // removed such leading "./"
                if (theURL.Length > 2)
                {
                    if (theURL.Substring(0, 2) == "./")
                    {
                        theURL = theURL.Substring(2, theURL.Length - 2);
                    }
                }

                // append "/"" to URL root if doesn't already have one
                if (rootWebURL.Length >= 1)
                {
                    if (rootWebURL[rootWebURL.Length - 1] != '/')
                    {
                        rootWebURL = rootWebURL + "/";
                    }
                }



                // With an empty root this leaves just the stripped URL.
                theURL = rootWebURL + theURL;
            }
        }


    }  // end class

} // end namespace
