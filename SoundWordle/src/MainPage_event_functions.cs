/*
 * Handles the page's UI events: the PLAY, GO and letter-button taps, and focus and text changes in
 * the answer box. It also maps attempt rows to the six row layouts and their letter buttons. As
 * the user types, it reshapes the entry into "word one, space, word two" and mirrors it into the
 * current attempt's row. Its handlers only set flags or call into the reveal logic; the timer does
 * the timed work.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using Xamarin.Essentials;

using NorbeRo;

namespace SoundWordle
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Both controls change together, and the change is marshalled to the UI thread so the
        /// timer thread can call this.
        /// </summary>
        private void EnableOrDisable_GO_andAnswerEditBox_inUIthread(Boolean bEnable)
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                buttonGO.IsEnabled = bEnable;
                answerEntryBox.IsEnabled = bEnable;

            });
        }


         /// <summary>
         /// Ignored until loading finishes. Red text marks playback as pending; the timer plays the
         /// sample and sets the text back to white.
         /// </summary>
         void HandlePLAYbuttonClick(object sender, EventArgs e)
        {
            if (m_bFullyInitialized)
            {
                buttonPlaySound.TextColor = Color.Red;

                m_bShouldPlaySampleInGUIthread = true;
            }
        }


     void OnEntryCompleted(object sender, EventArgs e)
        {
            
          

        }



        void GObuttonClicked(System.Object sender, System.EventArgs e)
        {

            // A second submit during a reveal would restart the reveal indices halfway through, so
            // it is dropped.
            if (m_bDoingRevealAnswerSwipe)
            {
                return;
            }


            DealWithEnteredTwoWords(answerEntryBox.Text);

        }

        void OnClickAnyLetterButton(System.Object sender, System.EventArgs e)
        {

            // After the game ends, taps no longer pull focus to the entry box.
            if (m_attemptsSoFar >= MAX_ATTEMPTS)
            {
                return;
            }

            if (!m_bDoingRevealAnswerSwipe)
            {
                answerEntryBox.Focus();
            }
        }

        /// <summary>
        /// Maps rows 0 to 5 to the six row layouts; any other value gives null.
        /// </summary>
        StackLayout GetNthRow_asStackLayout(int row)
        {
            if(row == 0)
            {
                return horizontalStackLayout_row0;
            }
            if (row == 1)
            {
                return horizontalStackLayout_row1;
            }
            if (row == 2)
            {
                return horizontalStackLayout_row2;
            }
            if (row == 3)
            {
                return horizontalStackLayout_row3;
            }
            if (row == 4)
            {
                return horizontalStackLayout_row4;
            }
            if (row == 5)
            {
                return horizontalStackLayout_row5;
            }


            return null;
        }

        /// <summary>
        /// Both lists come from the row indexed by m_attemptsSoFar, so this needs the grid built
        /// and fewer than MAX_ATTEMPTS attempts.
        /// </summary>
        void GetWord_letterButtonsLists_forCurrentAttempt(out List<Button> wordOneButtonLetters, out List<Button> wordTwoButtonLetters)
        {


            wordOneButtonLetters = m_wordOneButtonLettersForRow[m_attemptsSoFar];
            wordTwoButtonLetters = m_wordTwoButtonLettersForRow[m_attemptsSoFar];


            return;
        }





        void AnswerEntryBox_focussed(System.Object sender, System.EventArgs e)
        {
            // Clears the "TYPE ANSWER HERE" placeholder on the first focus after loading, only
            // once.
            if (!m_bInitialAnswerBeenClearedYet)
            {
                if(m_bFullyInitialized)
                {

                    m_bInitialAnswerBeenClearedYet = true;
                    answerEntryBox.Text = "";

                }
            }
        }



        void OnAnswerEntryBox_textChanged(System.Object sender, System.EventArgs e)
        {
            // detect a single space being entered, and if not a 'word seperation' character, change it to space + that character
            if (answerEntryBox.Text.Length == m_wordLogic.m_soundFXwords[WordLogic.FIRST_WORD].Length + 1)
            {
                // Example with a 5-letter first word: typing "HELLOW" gives "HELLO W". Setting
                // Text raises this handler again, but the length is now 7, so this branch does not
                // repeat.
                char lastChar = answerEntryBox.Text[answerEntryBox.Text.Length - 1];
                if (!NorbeRo.StringFuncs.IsChar_aWordSeperatingChar(lastChar))
                {
                    String newText = answerEntryBox.Text.Substring(0, answerEntryBox.Text.Length - 1) + " " + lastChar;
                    answerEntryBox.Text = newText;
                }
            }
            


            // maximum length of second word
            string wordOneRead = "";
            string wordTwoRead = "";
            // Example with a 4-letter second word: "HELLO WORLD" is cut to "HELLO WORL".
            if (NorbeRo.StringFuncs.DoesStringContainExactlyTwoSeperatedWords(answerEntryBox.Text, out wordOneRead, out wordTwoRead))
            {
                if (wordTwoRead.Length > m_wordLogic.m_soundFXwords[WordLogic.SECOND_WORD].Length)
                {
                    wordTwoRead = wordTwoRead.Substring(0, m_wordLogic.m_soundFXwords[WordLogic.SECOND_WORD].Length);
                    answerEntryBox.Text = wordOneRead + " " + wordTwoRead;
                }
            }


            if (m_bFullyInitialized)
            {
                FillThisLetterButtonsLine_withCurrentlyEnteredText();
            }
        }


        void FillThisLetterButtonsLine_withCurrentlyEnteredText()
        {
            // The row being typed into is the current attempt; once all attempts are used there is
            // no row to fill.
            int row = m_attemptsSoFar;

            if(row >= MAX_ATTEMPTS)
            {
                return;
            }


            // Every cell in the row is blanked first, so deleted characters disappear from the
            // grid.
            List<Button> wordOneButtonLetters = m_wordOneButtonLettersForRow[row];
            for (int i = 0; i < wordOneButtonLetters.Count; i++)
            {
                wordOneButtonLetters[i].Text = "";
            }
            List<Button> wordTwoButtonLetters = m_wordTwoButtonLettersForRow[row];
            for (int i = 0; i < wordTwoButtonLetters.Count; i++)
            {
                wordTwoButtonLetters[i].Text = "";
            }



            // word one
            int numChars = Math.Min(answerEntryBox.Text.Length, m_wordLogic.m_soundFXwords[WordLogic.FIRST_WORD].Length);
            for (int i = 0; i < numChars; i++)
            {
                char theChar = answerEntryBox.Text[i];
                wordOneButtonLetters[i].Text = theChar.ToString();
            }



                // word two
                string wordOneRead = "";
                string wordTwoRead = "";
                // Word two's cells are filled only when the text splits into exactly two words.
                if (!NorbeRo.StringFuncs.DoesStringContainExactlyTwoSeperatedWords(answerEntryBox.Text, out wordOneRead, out wordTwoRead))
                {
                    return;
                }

                numChars = Math.Min(wordTwoRead.Length, m_wordLogic.m_soundFXwords[WordLogic.SECOND_WORD].Length);
                for (int i = 0; i < numChars; i++)
                {
                    char theChar = wordTwoRead[i];
                    wordTwoButtonLetters[i].Text = theChar.ToString();
                }

            
            
        }


       



    }
}
