/*
 * These tests pin down the behaviour of the StringFuncs text helpers. They cover number parsing
 * and its failure values, reading a message one line at a time, key-and-quote lookup, splitting
 * into words, sorting by embedded numbers, and URL and newline helpers. Each fact stands alone,
 * and xUnit builds a new instance for every test, so the constructor's culture setting is in place
 * before each one runs.
 */
using System.Collections.Generic;
using System.Globalization;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class StringFuncsTests
    {
        public StringFuncsTests()
        {
            // Because this runs before every test, "1.5" is read under the invariant culture with
            // a dot as the decimal point, so the results do not depend on the machine's locale.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void NumbersFromText_areRead_andFailuresGiveFalse()
        {
            Assert.True(StringFuncs.GetIntFromString("42", out int intVal));
            Assert.Equal(42, intVal);
            // 3000000000 is larger than int.MaxValue (2147483647), so the read fails, and the out
            // value is expected to be -99 rather than zero.
            Assert.False(StringFuncs.GetIntFromString("3000000000", out intVal));
            Assert.Equal(-99, intVal);
            Assert.True(StringFuncs.GetDoubleFromString("1.5", out double doubleVal));
            Assert.Equal(1.5, doubleVal);
            Assert.False(StringFuncs.GetDoubleFromString("one", out doubleVal));

            int[] values = null;
            // Spaces after the commas are accepted. Given -99, three values are read, but on the
            // next line passing 3 with only two values gives false.
            Assert.True(StringFuncs.ReadCommaSeperatedIntsFromString("1, 2,3", -99, ref values));
            Assert.Equal(new[] { 1, 2, 3 }, values);
            Assert.False(StringFuncs.ReadCommaSeperatedIntsFromString("1,2", 3, ref values));
            Assert.False(StringFuncs.ReadCommaSeperatedIntsFromString("1,x", -99, ref values));

            // Every non-digit character splits the numbers, so "-3" is read as 3 and not minus
            // three, and the trailing "x" adds nothing to the list.
            Assert.Equal(new List<int> { 1, 2, 3, 4 }, StringFuncs.GetIntListFromString("1.2-3<4 x"));
            // Only the first run of digits, "12", is taken, and the later "3" is ignored.
            StringFuncs.GetFirstPositiveInteger_fromWithinString("ab12cd3", out string numberStr);
            Assert.Equal("12", numberStr);
        }

        [Fact]
        public void C_CODE_forms_takeOneLeadingMinus_andRejectOtherStarts()
        {
            int val = 0;
            Assert.True(StringFuncs.C_CODE__GetIntFromString("-12", ref val));
            Assert.Equal(-12, val);

            // A failing call must leave this 7 in place, which shows that failure never writes to
            // the ref value.
            val = 7;
            Assert.False(StringFuncs.C_CODE__GetIntFromString("+5", ref val));
            Assert.False(StringFuncs.C_CODE__GetIntFromString("5a", ref val));
            Assert.False(StringFuncs.C_CODE__GetIntFromString("", ref val));
            Assert.Equal(7, val);
        }

        [Fact]
        public void MessageLines_andKeyValuesInQuotes_areRead()
        {
            // The line endings are mixed on purpose: the first line ends in "\r\n", the second in
            // "\n" alone, and the last has none. startIndex carries the read position from one
            // call to the next.
            string message = "a\r\nwords=\"cat dog\"\nc";
            int startIndex = 0;

            Assert.Equal("a", StringFuncs.GetNextMessageLine(ref message, ref startIndex));
            string keyLine = StringFuncs.GetNextMessageLine(ref message, ref startIndex);
            Assert.Equal("c", StringFuncs.GetNextMessageLine(ref message, ref startIndex));
            // Once the text is used up, a further call gives an empty string and does not throw.
            Assert.Equal("", StringFuncs.GetNextMessageLine(ref message, ref startIndex));

            // keyLine holds words="cat dog", so the key is matched and the text between the quotes
            // is returned with its inner space kept.
            Assert.True(StringFuncs.GetString_afterEqualsSign_containedInQuotes(keyLine, "words", out string bitInQuotes));
            Assert.Equal("cat dog", bitInQuotes);
            // When the key is missing the call gives false and sets the out value to empty.
            Assert.False(StringFuncs.GetString_afterEqualsSign_containedInQuotes(keyLine, "soundFile", out bitInQuotes));
            Assert.Equal("", bitInQuotes);
        }

        [Fact]
        public void TwoWordSplit_skipsEmptyParts_andRefusesOtherCounts()
        {
            // Runs of '-' and '.' before, between and after the words leave empty parts, and these
            // are skipped so that exactly cat and dog remain.
            Assert.True(StringFuncs.DoesStringContainExactlyTwoSeperatedWords("-cat--dog.", out string firstWord, out string secondWord));
            Assert.Equal(("cat", "dog"), (firstWord, secondWord));

            Assert.False(StringFuncs.DoesStringContainExactlyTwoSeperatedWords("cat", out firstWord, out secondWord));
            Assert.False(StringFuncs.DoesStringContainExactlyTwoSeperatedWords("a b c", out firstWord, out secondWord));
            // After a refused split, both out words are empty.
            Assert.Equal(("", ""), (firstWord, secondWord));
        }

        [Fact]
        public void Sort_byInternalNumber_putsItem2BeforeItem10()
        {
            // A plain ordinal sort would put "item10" before "item2", because '1' comes before
            // '2'. Comparing the embedded whole numbers as numbers puts 2 before 10.
            List<string> sorted = StringFuncs.GetListSortedAlphabetically_andByInternalFullNumber(
                new List<string> { "item10", "item2", "apple", "item1" });

            Assert.Equal(new List<string> { "apple", "item1", "item2", "item10" }, sorted);
        }

        [Fact]
        public void RelativeWebURL_getsTheRoot_andAFixedOneIsKept()
        {
            string relativeURL = "./img/a.png";
            // The leading "./" is dropped and the root is joined to the rest with a single '/'.
            StringFuncs.ConvertRelativeWebURL_toFixedURL_ifIsntAlready(ref relativeURL, "http://site.test");
            Assert.Equal("http://site.test/img/a.png", relativeURL);

            string fixedURL = "https://cdn.test/x.png";
            StringFuncs.ConvertRelativeWebURL_toFixedURL_ifIsntAlready(ref fixedURL, "http://site.test");
            Assert.Equal("https://cdn.test/x.png", fixedURL);
        }

        [Fact]
        public void TrimmingAndNewLineHelpers()
        {
            Assert.Equal("ab c", StringFuncs.Trim_surroundingSpaceTabsAndNewlines(" \tab c\r\n"));
            Assert.Equal("", StringFuncs.Trim_surroundingSpaceTabsAndNewlines("\n\t"));

            // An empty string gets just "\r\n", and the reversed ending "\n\r" on "ab" is replaced
            // by "\r\n" instead of being added to.
            Assert.Equal("\r\n", StringFuncs.GetStringAdjustedToEndIn_slashR_plus_slashN(""));
            Assert.Equal("a\r\n", StringFuncs.GetStringAdjustedToEndIn_slashR_plus_slashN("a"));
            Assert.Equal("ab\r\n", StringFuncs.GetStringAdjustedToEndIn_slashR_plus_slashN("ab\n\r"));

            Assert.Equal("x\r\n", StringFuncs.AddNewLineEnding_ofNotAlready("x"));
            // A bare "\n" already counts as a line ending here, so nothing is added.
            Assert.Equal("x\n", StringFuncs.AddNewLineEnding_ofNotAlready("x\n"));
            // Each line gets a leading tab, and no extra empty line is made after the final
            // newline.
            Assert.Equal("\ta\n\tb\n", StringFuncs.MultiLineTabIndent("a\nb\n"));
            // "\r\n", "\n" and a lone "\r" each become exactly one comma, so the pair never gives
            // two commas.
            Assert.Equal("a,b,c,", StringFuncs.ReplaceNewLineCharsWithCommas("a\r\nb\nc\r"));
            // Escaped sequences written as backslash text become real CR LF pairs, and both "\\n"
            // and "\\r\\n" give "\r\n".
            Assert.Equal("a\r\nb\r\nc", StringFuncs.ConvertDoubleSlash_newLineChars_toCorrectFormat("a\\nb\\r\\nc"));
        }

        [Fact]
        public void GetNumMatchingStartLetters_withoutCase_stopsAtTheFirstMismatch()
        {
            // With false, case is ignored, so "AbC" matches "aBc" and the count stops at the x/y
            // mismatch. With true, only the 'A' matches.
            Assert.Equal(3, StringFuncs.GetNumMatchingStartLetters("AbCx", "aBcy", false));
            Assert.Equal(1, StringFuncs.GetNumMatchingStartLetters("AbCx", "ABCY", true));
        }

        [Fact]
        public void ColumnClickedOn_judgesTheClickedCharacter()
        {
            // Index 2 is the comma itself, which gives -99. Index 3 is the 'c' in the second
            // column, numbered 1, so columns count from zero.
            Assert.Equal(-99, StringFuncs.GetColumnNumClickedOnLine("ab,cd,ef", ',', 2));
            Assert.Equal(1, StringFuncs.GetColumnNumClickedOnLine("ab,cd,ef", ',', 3));
        }
    }
}
