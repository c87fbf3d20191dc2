using NorbeRo;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace SoundWordle
{
    public enum ANSWER_TYPE { no_guess_yet, wrongGuess_grey, correctButWrongPlace_orange, correct_green, spacerButtonOnly_showBackgroundColor, notSet };

    public class WordLogic
    {
        /// <summary>
        /// Indexes the per-word arrays; DoesEntryContainTwoValidWords gives words in this order.
        /// </summary>
        public const int FIRST_WORD = 0;    // used for accessing arrays containing one entry for each word eg m_soundFXwords
        public const int SECOND_WORD = 1;   // as above

        /// <summary>
        /// Static, so every WordLogic instance and every spacer tile shares this colour.
        /// </summary>
        public static Color m_backgroundColour = new Color(255, 255, 255);   // may be overridden by a current record transaltion file (should agree with android value)

        public string[] m_soundFXwords = { "word1", "word2" };    // each create from 3 sound clips
        
        // beware of name similarities: m_wordPartsGuessedSoFar aggregates the guesses from all constituant parts of this round = (typically 4 words, each of 3 letters)
        public string[] m_wordPartsGuessedSoFar = { "", "" };   // eg  4 total guesses  {"CATDOGFISHTHESISTONETANKLIGHT", "COUSINBROTHERSISTERNIECE"};

        
        // see if entry looks good
        public bool DoesEntryContainTwoValidWords(string allWordsEntered, out string firstWord, out string secondWord)
        {
            if (NorbeRo.StringFuncs.DoesStringContainExactlyTwoSeperatedWords(allWordsEntered, out firstWord, out secondWord))
                return true;

            return false;
        }

        public bool AreWordsTheCorrectLength(string firstWord, string secondWord)
        {
            // Lengths come from the current answers, so they change whenever m_soundFXwords is
            // replaced.
            if (firstWord.Length != m_soundFXwords[FIRST_WORD].Length ||
                secondWord.Length != m_soundFXwords[SECOND_WORD].Length)
                return false;

            return true;
        }

        public bool AreWordsAnExactWinningMatch(string firstWord, string secondWord)
        {
            // Comparison is ordinal and case-sensitive, so guesses must already match the answers'
            // case.
            return (firstWord == m_soundFXwords[FIRST_WORD] && secondWord == m_soundFXwords[SECOND_WORD]);
        }


        /// <summary>
        /// //////////////     buttons  ////////////////////
        /// </summary>
        public void SetButtonColoursAndLettersBasedOnGivenAnswer(string firstEnteredWord, string secondEnteredWord,
                                                        List<Button> wordOneButtonLetters, List<Button> wordTwoButtonLetters)
        {
            SetWordButtonColoursAndLetters_basedOnGivenAnswer(firstEnteredWord, m_soundFXwords[FIRST_WORD], wordOneButtonLetters);
            SetWordButtonColoursAndLetters_basedOnGivenAnswer(secondEnteredWord, m_soundFXwords[SECOND_WORD], wordTwoButtonLetters);
        }


        /// <summary>
        /// Iterates over the answer length, so enteredWord and letterButtons must hold at least
        /// that many entries or indexing throws; callers check lengths first with
        /// AreWordsTheCorrectLength.
        /// </summary>
        void SetWordButtonColoursAndLetters_basedOnGivenAnswer(string enteredWord, string answerStr, List<Button> letterButtons)
        {
            for (int i = 0; i < answerStr.Length; i++)
            {
                char thisGuessChar = enteredWord[i];
                char thisAnswerChar = answerStr[i];
                Button thisLetterButton = letterButtons[i];

                UpdateLetterColour_basedOnAnswer(thisLetterButton, thisGuessChar, thisAnswerChar, answerStr);
            }
        }


        /// <summary>
        /// Recolours a single tile, so one letter can be re-evaluated without redoing the whole
        /// word.
        /// </summary>
        public void updateLetterColour_forNthLetterOfNthWord(int wordIndex, int letterIndex, string firstEnteredWord, string secondEnteredWord,
                                                        List<Button> wordOneButtonLetters, List<Button> wordTwoButtonLetters)
        {
            string thisWordGuessStr = "";
            string thisWordAnswerStr = "";
            List<Button> theseButtonLetters = null;


            //  decide which GUESS & ANSWER & button letters to work with
            if (wordIndex == WordLogic.FIRST_WORD)
            {
                thisWordGuessStr = firstEnteredWord;
                thisWordAnswerStr = m_soundFXwords[WordLogic.FIRST_WORD];   

                theseButtonLetters = wordOneButtonLetters;
            }
            else if (wordIndex == WordLogic.SECOND_WORD)
            {
                thisWordGuessStr = secondEnteredWord;
                thisWordAnswerStr = m_soundFXwords[WordLogic.SECOND_WORD];

                theseButtonLetters = wordTwoButtonLetters;
            }

            // letterIndex must be within both the guess and the answer; an unmatched wordIndex
            // leaves theseButtonLetters null and the guess string empty, so indexing throws.
            char thisGuessChar = thisWordGuessStr[letterIndex];         // eg J
            char thisAnswerChar = thisWordAnswerStr[letterIndex];       // eg G (J was not an instant correct answer but is correct, after right clicks, for some word)
            Button thisLetterButton = theseButtonLetters[letterIndex];

            UpdateLetterColour_basedOnAnswer(thisLetterButton, thisGuessChar, thisAnswerChar, thisWordAnswerStr);
        }


        /// <summary>
        /// Green wins over orange: a letter matching its position is never tested for elsewhere in
        /// the word. Example: answer "CAT", guess "TAC" gives orange, green, orange.
        /// </summary>
        void UpdateLetterColour_basedOnAnswer(Button thisLetterButton, char thisGuessChar, char thisAnswerChar, string wholeWordAnswer)
        {  
            //  green if exactly right   // this depends on wherabouts the letter is in both strings
            if (thisGuessChar == thisAnswerChar)
                WordLogic.SetButton_backgroundColour_toMatchAnswerType(thisLetterButton, ANSWER_TYPE.correct_green);

            //  orange if wrong place   // this logic ignores that letters can appear twice 
            else if (wholeWordAnswer.Contains(thisGuessChar))
                WordLogic.SetButton_backgroundColour_toMatchAnswerType(thisLetterButton, ANSWER_TYPE.correctButWrongPlace_orange);

            else WordLogic.SetButton_backgroundColour_toMatchAnswerType(thisLetterButton, ANSWER_TYPE.wrongGuess_grey);

            // The letter is written after the colour so every branch shows the guessed character.
            thisLetterButton.Text = thisGuessChar.ToString();
        }


        /// <summary>
        /// notSet shows pink, which makes a tile that was never given a state easy to spot; any
        /// value not listed leaves the colour unchanged.
        /// </summary>
        public static void SetButton_backgroundColour_toMatchAnswerType(Button theButton, ANSWER_TYPE answerType)
        {
            if (answerType == ANSWER_TYPE.notSet) theButton.BackgroundColor = Color.Pink;
            else if (answerType == ANSWER_TYPE.no_guess_yet) theButton.BackgroundColor = Color.White;
            else if (answerType == ANSWER_TYPE.wrongGuess_grey) theButton.BackgroundColor = Color.Gray;
            else if (answerType == ANSWER_TYPE.correctButWrongPlace_orange) theButton.BackgroundColor = Color.Orange;
            else if (answerType == ANSWER_TYPE.correct_green) theButton.BackgroundColor = Color.LightGreen;
            else if (answerType == ANSWER_TYPE.spacerButtonOnly_showBackgroundColor) theButton.BackgroundColor = WordLogic.m_backgroundColour;
        }

    }
}
