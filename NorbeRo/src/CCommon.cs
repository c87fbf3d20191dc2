/*
 * Static helpers shared across the program: rectangle setup and swapping from edge coordinates, a
 * fast random generator seeded from time since startup, list merging, reading a web resource into
 * a string, integer parsing with a -99 fallback, and read-and-reset helpers for flags and
 * counters. Most helpers return results through ref or out parameters, and the web read and the
 * parse return false on failure instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;

namespace NorbeRo
{
    public static class CCommon

    {



        #region DateTime

        /// <summary>
        /// Captured once when the class's static fields are initialized;
        /// GetFastRandom_withAnewRandomSeed measures elapsed time from it.
        /// </summary>
        public static DateTime m_startupTime = DateTime.Now;

        #endregion DateTime



        #region fast RecSet

        public static void SetRectangletoNotSet(ref Rectangle rect)
        {
            // With all four edges at -99, SetRectangle produces a rectangle at (-99, -99) with
            // zero width and height.
            SetRectangle(ref rect, -99, -99, -99, -99);
        }

        /// <summary>
        /// Converts edges to the width and height Rectangle expects: left 10, top 5, right 30,
        /// bottom 25 gives a 20 by 20 rectangle at (10, 5).
        /// </summary>
        public static void SetRectangle(ref Rectangle rect, int left, int top, int right, int bottom)
        {
            int width = right - left;
            int height = bottom - top;
            rect = new Rectangle(left, top, width, height);
        }

        public static void SwapRectangles(ref Rectangle pRect1, ref Rectangle pRect2)
        {
            Rectangle tempRect = new Rectangle(pRect1.Left, pRect1.Top, pRect1.Width, pRect1.Height);

            pRect1 = new Rectangle(pRect2.Left, pRect2.Top, pRect2.Width, pRect2.Height);
            pRect2 = new Rectangle(tempRect.Left, tempRect.Top, tempRect.Width, tempRect.Height);
        }

        #endregion fast RecSet

        #region Randoms



        public static NorbeRo.FastRandom GetFastRandom_withAnewRandomSeed()
        {
            // The seed is whole milliseconds since m_startupTime, so two calls within the same
            // millisecond get the same seed.
            int newRandomSeed = (int)(DateTime.Now - m_startupTime).TotalMilliseconds;
            NorbeRo.FastRandom rand = new NorbeRo.FastRandom(newRandomSeed);
            return rand;
        }

        #endregion Randoms

        #region lists

        /// <summary>
        /// Items are appended to the end of firstList in their existing order before secondList is
        /// emptied.
        /// </summary>
        public static void Move2ndListItems_toFirstList<T>(List<T> firstList, List<T> secondList)                               
        {
            for (int xx = 0; xx < secondList.Count; xx++)
            {
                T item = secondList[xx];
                firstList.Add(item);                
            }

            secondList.Clear();
        }

        #endregion lists

        #region web stuff

        public static bool GetWebURLfile_asString(string URLstring,
                                                  CLoggingBase logger,
                                                  ref string returnedFileContentsStr)
        {
            try
            {
                WebRequest request = WebRequest.Create(URLstring);
                WebResponse response = request.GetResponse();
                System.IO.Stream objStream = response.GetResponseStream();
                Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                System.IO.StreamReader readStream = new System.IO.StreamReader(objStream, encode);

                // The ref string is assigned only after the whole body has been read, so on any
                // exception it keeps the caller's value.
                returnedFileContentsStr = readStream.ReadToEnd();

                readStream.Close();
                response.Close();
                objStream.Close();

                return true;
            }
            catch (Exception err)
            {
                if (logger != null)
                    logger.WriteLog(TextColour.red, $"error in GetWebURLfile_asString(). " +
                        $"{err.ToString()}");
                return false;
            }
        }

        #endregion web stuff

        #region conversion

        public static bool StringToInteger(string str, out int integer)
        {
            try
            {
                integer = int.Parse(str);
                return true;
            }
            catch
            {
                // Any parse failure, including null or out-of-range input, leaves -99 in the out
                // value and returns false.
                integer = -99;
                return false;
            }
        }

        #endregion conversion

        #region random generation


        public static string GetRandomInteger_betweenVals_asString(int lower, int higher)
        {
            int randNum = Globals.m_rand.Next(lower, higher);
            return $"{randNum}";
        }

        #endregion random generation

        #region utilities

        public static bool CheckFlag_andReset(ref bool bFlag)
        {
            // Returns the value the flag had on entry and always leaves it false.
            bool lastFlagVal = bFlag;
            bFlag = false;
            return lastFlagVal;
        }

        public static int GetFrequencyAndReset(ref int counter, int caller_callInterval_Msecs)
        {
            // Multiplies before dividing, so 12 counts in 300 ms give 40 and 5 in 2000 ms give 2.
            // A zero interval throws DivideByZeroException.
            int counterPerSec = counter * 1000 / caller_callInterval_Msecs;
            counter = 0;
            return counterPerSec;
        }

        #endregion utilities

    }
}
