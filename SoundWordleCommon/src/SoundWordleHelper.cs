/*
 * Fetches a dated info text file from a sound server and reads two words and a sound file URL from
 * it. The public reader asks the private fetcher for date folders in a fallback order, then scans
 * the returned text line by line for "words" and "soundFile" entries. Both methods build paths
 * from the two static strings, so changing either moves every lookup.
 */
using System;
using NorbeRo;

namespace SoundWordleCommon_namespace
{
    public class SoundWordleHelper
    {
        public static string m_rootSoundWordle_soundsFXPath = "https://sounds.example/soundFXfiles/";
        public static string m_INFO_TXT_fileName = "info.txt";

        /// <summary>
        /// The folder name is the date zero-padded as year_month_day, so 2023, 7, 4 gives root +
        /// "2023_07_04" and the info path root + "2023_07_04/info.txt". The folder path is set even
        /// when the fetch fails.
        /// </summary>
        static bool GetAllSoundFXinfoString_forGivenDate(int year, int month, int day, out string allText, out string errorMess, out string folderPathOfThisDaysSample)
        {
            string ymd_string = string.Format("{0:D4}_{1:D2}_{2:D2}", year, month, day);
            folderPathOfThisDaysSample = m_rootSoundWordle_soundsFXPath + ymd_string;
            string infoTxtPath = folderPathOfThisDaysSample + "/" + m_INFO_TXT_fileName;
            if (WebPageScanner.GetAllWebpageText(infoTxtPath, out allText))
            {
                errorMess = "";
                return true;
            }
            errorMess = "Server unavailable. Please check your connection";
            return false;
        }//end GetAllSoundFXinfo


        public static bool Read_soundFXwords_and_soundFXfileName_from_allFileText(out string word1str, out string word2str, out string soundFXfileURL, out string errorMess)
        {
            word1str = "";
            word2str = "";
            soundFXfileURL = "";
            errorMess = "";
            DateTime now = DateTime.Now;
            string allFileText1 = "";
            //daily case first
            string folderPath = "";
            // Fallback order: today, then the same month and day in 2022, then the same day in May
            // 2022, then 11 May 2022. The first success wins. If all four fail, errorMess holds
            // the last fetch's message.
            if (!GetAllSoundFXinfoString_forGivenDate(now.Year, now.Month, now.Day, out allFileText1, out errorMess, out folderPath))
            {   //next case
                if (!GetAllSoundFXinfoString_forGivenDate(2022, now.Month, now.Day, out allFileText1, out errorMess, out folderPath))
                {   //next case
                    if (!GetAllSoundFXinfoString_forGivenDate(2022, 5, now.Day, out allFileText1, out errorMess, out folderPath))
                    {   //next case
                        if (!GetAllSoundFXinfoString_forGivenDate(2022, 5, 11, out allFileText1, out errorMess, out folderPath))
                        {   //give up
                            return false;                    
                        }
                    }
                }
            }//end falses

            bool foundFileURL = false;
            string line = "";
            int startpos = 0;
            // A do-while reads at least one line even from empty text. Later matching lines
            // overwrite earlier values.
            do //see if the line we just read is the match line
            {
                line = StringFuncs.GetNextMessageLine(ref allFileText1, ref startpos); //modifies startpos along the way
                string foundString1;
                if (StringFuncs.GetString_afterEqualsSign_containedInQuotes(line, "words", out foundString1))
                {
                    string[] words = foundString1.Split(' ');
                    // Only an exact two-part split is kept, so "big bang" gives "big" and "bang",
                    // while a double space yields three parts and the pair is skipped.
                    if (words.Length == 2)
                    {
                        word1str = words[0];
                        word2str = words[1];
                    }
                }
                string foundString;
                if (StringFuncs.GetString_afterEqualsSign_containedInQuotes(line, "soundFile", out foundString))
                {
                    // The file name is joined to whichever dated folder actually supplied the info
                    // text.
                    soundFXfileURL = folderPath + "/" + foundString;
                    foundFileURL = true;
                }
            }
            while (startpos < allFileText1.Length);

            // Success depends only on a soundFile entry, so the two words may still be empty here.
            if (foundFileURL)
            {
                return true;
            }
            errorMess = "Failed to read server info";
            return false;
        }//end

    }
}
