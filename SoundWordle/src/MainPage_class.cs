/*
 * Runs the sound-guessing game's main screen: a two-word answer is typed, checked, then revealed
 * letter by letter on a six-row grid of letter buttons. The constructor starts a background timer
 * that fires every 50 ms, and the timer drives the letter reveal, the flashing of the result text
 * and the delayed final message. These all share member flags rather than calling each other
 * directly. DealWithEnteredTwoWords validates an entry and arms the reveal, DoRevealAnswerSwipe
 * colours one letter per step, and after the last letter DealWithWordsResult scores the attempt
 * and moves to the next row.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Threading;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using NorbeRo;



namespace SoundWordle
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// True while a submitted guess is being coloured in; GO clicks are ignored during this
        /// time, and it is cleared after the last letter of the second word.
        /// </summary>
        private bool m_bDoingRevealAnswerSwipe = false;
        private string m_firstEnteredWord = "";
        private string m_secondEnteredWord = "";

        /// <summary>
        /// Position of the next letter to colour during a reveal: first the word index, then the
        /// letter within that word.
        /// </summary>
        private int m_revealAnswerSwipe_currWordIndex;
        private int m_revealAnswerSwipe_currLetterIndex;

        /// <summary>
        /// A reveal step needs at least 100 ms since the previous one. With a 50 ms timer this is
        /// usually every second tick, so a 5-letter plus 4-letter guess takes about 0.9 s to
        /// reveal.
        /// </summary>
        private TimeSpan m_timeSpanBetweenLetterReveals = new TimeSpan(0, 0, 0, 0, 100);
        private DateTime m_timeOflastLetterReveal = DateTime.Now;

        /// <summary>
        /// Counts down once per timer tick. At 30 ticks of 50 ms, a message flashes for about 1.5
        /// s.
        /// </summary>
        private int m_numResultTextFlashesRemaining = 0;

        private bool m_resultText_flashAlternator = true;


        string m_textToFlash = "";

        /// <summary>
        /// Set to the constructed page so the running instance can be reached through this static
        /// field.
        /// </summary>
        public static MainPage m_pMainAppInst = null;

        public WordLogic m_wordLogic = new WordLogic();
        public BaseAudioPlayer m_audioPlayer;
         
        //======

        string REPLACE_ME_text = "TYPE ANSWER HERE";

        /// <summary>
        /// Kept in a field so the timer stays referenced for the page's lifetime.
        /// </summary>
        System.Threading.Timer m_mainTimer;

        /// <summary>
        /// The attempt flag is set before the read starts, so a failed read is shown once and not
        /// retried.
        /// </summary>
        bool m_bServerInfoBeenRead = false;
        bool m_bAttemptedServerInfoRead = false;

        bool m_bFullyInitialized = false;

        bool m_bSampleLoadedOK = false;


        /// <summary>
        /// One list of letter buttons per attempt row, indexed by m_attemptsSoFar; both stay null
        /// until CreateWordGrid runs.
        /// </summary>
        List<List<Button>> m_wordOneButtonLettersForRow = null;
        List<List<Button>> m_wordTwoButtonLettersForRow = null;


        /// <summary>
        /// Counts finished guesses. It also picks the row being edited or revealed, so it must stay
        /// below MAX_ATTEMPTS wherever the row lists are indexed.
        /// </summary>
        int m_attemptsSoFar = 0;
        const int MAX_ATTEMPTS = 6;

        bool m_bInitialAnswerBeenClearedYet = false;


        
        /// <summary>
        /// Set by the PLAY handler and consumed by the next timer tick, which queues playback on
        /// the UI thread.
        /// </summary>
        bool m_bShouldPlaySampleInGUIthread = false;

        

        /// <summary>
        /// Armed on a win; once the stored time passes, the timer writes the final message.
        /// </summary>
        bool m_bShouldShowFinal_comeBackTomorrowText = false;
        DateTime m_timeWhenShouldShow_comeBackTomorrowText = new DateTime(0);

        //===============


        //  MainPage() constructor
        public MainPage()
        {
            InitializeComponent();

            m_pMainAppInst = this;

            AutoResetEvent autoEvent = new AutoResetEvent(false);
            // First tick after 1 s, then every 50 ms, on a thread-pool thread.
            m_mainTimer = new System.Threading.Timer(TimerCallbackFunc, autoEvent, 1000, 50);

            

            // GO and the entry box stay disabled until the puzzle words are loaded and the grid is
            // built.
            buttonGO.IsEnabled = false;
            answerEntryBox.IsEnabled = false;

            answerEntryBox.Text = REPLACE_ME_text;


        }



        /// <summary>
        /// Rebuilds all MAX_ATTEMPTS rows from the loaded word lengths, so both words must be in
        /// m_soundFXwords first. Each row holds word one's buttons, a border-less spacer, then word
        /// two's buttons.
        /// </summary>
        private void CreateWordGrid()
        {

            int length_of_wordOne = m_wordLogic.m_soundFXwords[WordLogic.FIRST_WORD].Length;
            int length_of_wordTwo = m_wordLogic.m_soundFXwords[WordLogic.SECOND_WORD].Length;


            m_wordOneButtonLettersForRow = new List<List<Button>>();
            m_wordTwoButtonLettersForRow = new List<List<Button>>();


            for (int row = 0; row < MAX_ATTEMPTS; row++)
            {
                StackLayout theStackLayout = GetNthRow_asStackLayout(row);

                // Clearing first avoids duplicate buttons if the grid is rebuilt.
                theStackLayout.Children.Clear();

                List<Button> wordOneButtonLetters = new List<Button>();
                for (int i = 0; i < length_of_wordOne; i++)
                {
                    Button myButton = new Button();
                    WordLogic.SetButton_backgroundColour_toMatchAnswerType(myButton, ANSWER_TYPE.no_guess_yet);
                    this.SetButton_size_font_andTextColour_andPadding(myButton, 2);

                    theStackLayout.Children.Add(myButton);

                    wordOneButtonLetters.Add(myButton);
                }

                m_wordOneButtonLettersForRow.Add(wordOneButtonLetters);


                // add a spacer between the words

                Button spacerButton = new Button();
                WordLogic.SetButton_backgroundColour_toMatchAnswerType(spacerButton, ANSWER_TYPE.spacerButtonOnly_showBackgroundColor);
                this.SetButton_size_font_andTextColour_andPadding(spacerButton, 0);

                theStackLayout.Children.Add(spacerButton);


                List<Button> wordTwoButtonLetters = new List<Button>();
                for (int i = 0; i < length_of_wordTwo; i++)
                {
                    Button myButton = new Button();
                    WordLogic.SetButton_backgroundColour_toMatchAnswerType(myButton, ANSWER_TYPE.no_guess_yet);
                    this.SetButton_size_font_andTextColour_andPadding(myButton, 2);

                    theStackLayout.Children.Add(myButton);

                    wordTwoButtonLetters.Add(myButton);
                }

                m_wordTwoButtonLettersForRow.Add(wordTwoButtonLetters);

                // set the width of every button in the row


                for (int childNum = 0; childNum < theStackLayout.Children.Count; childNum++)
                {
                    // Giving every child the same small width request, together with
                    // FillAndExpand, makes the buttons share the row width evenly.
                    theStackLayout.Children.ElementAt(childNum).WidthRequest = 10;
                }


            }




        }


        /// <summary>
        /// Also hooks OnClickAnyLetterButton onto every button passed in, spacers included, so
        /// tapping any cell can refocus the entry box.
        /// </summary>
        void SetButton_size_font_andTextColour_andPadding(Button theButton, int borderWidth)
        {
            theButton.TextColor = Color.Black;
            theButton.FontAttributes = FontAttributes.Bold;
            theButton.FontSize = 20;

            theButton.Padding = new Thickness(0, 0);
            theButton.CharacterSpacing = 0;

            // Height is one fifty-fifth of the display height with a floor of 25; for example, a
            // height of 2400 gives 43.6, truncated to 43.
            int heightPixels = (int)Math.Max(DeviceDisplay.MainDisplayInfo.Height / 55.0, 25.0);
            theButton.HeightRequest = heightPixels;


            theButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            theButton.BorderColor = Color.Gray;
            theButton.BorderWidth = borderWidth;

            theButton.Clicked += OnClickAnyLetterButton;
            
        }


        /// <summary>
        /// Checks the typed text against the puzzle (two words, correct lengths) and either flashes
        /// the reason for rejection or arms the letter-by-letter reveal. The timer does the rest.
        /// </summary>
        void DealWithEnteredTwoWords(string allWordsEntered)
        {
            string wordOneToTest = "";
            string wordTwoToTest = "";

            bool bEnteredTwoWordsOK = m_wordLogic.DoesEntryContainTwoValidWords(allWordsEntered, out wordOneToTest, out wordTwoToTest);

            if (!bEnteredTwoWordsOK)
            {

                SetNewFlashingText("Answer must contain two words");

                return;
            }

            bool bEnteredWordsAreTheRightLength = m_wordLogic.AreWordsTheCorrectLength(wordOneToTest, wordTwoToTest);

            if (!bEnteredWordsAreTheRightLength)
            {
                SetNewFlashingText("Not enough letters!");

                return;
            }

                     
            
            List<Button> wordOneButtonLetters, wordTwoButtonLetters;
            GetWord_letterButtonsLists_forCurrentAttempt(out wordOneButtonLetters, out wordTwoButtonLetters);

            
            

            
            // The reveal always starts at letter 0 of the first word.
            m_revealAnswerSwipe_currWordIndex = WordLogic.FIRST_WORD;
            m_revealAnswerSwipe_currLetterIndex = 0;

             m_firstEnteredWord = wordOneToTest;
             m_secondEnteredWord = wordTwoToTest;

            m_bDoingRevealAnswerSwipe = true;


        }


        /// <summary>
        /// Runs after the last letter is revealed. It increments the attempt count first, so the
        /// next typing fills the next row.
        /// </summary>
        void DealWithWordsResult(string firstEnteredWord, string secondEnteredWord)
        {
            m_attemptsSoFar++;
            
            
            MainThread.BeginInvokeOnMainThread(() => { answerEntryBox.Text = ""; });// clear out what was typed in Enty box
            

            // The win is checked before the attempt limit, so a correct guess on the sixth attempt
            // still counts as a win.
            if (m_wordLogic.AreWordsAnExactWinningMatch(firstEnteredWord, secondEnteredWord))
            {
                SetNewFlashingText("Correct, you won!");


                MainThread.BeginInvokeOnMainThread(() =>
                {
                    buttonGO.IsEnabled = false;
                    answerEntryBox.IsEnabled = false;

                });


                // Three seconds is longer than the 1.5 s win flash, so the final message is not
                // overwritten by the flashing text.
                m_timeWhenShouldShow_comeBackTomorrowText = DateTime.Now + new TimeSpan(0, 0, 3);
                m_bShouldShowFinal_comeBackTomorrowText = true;

                return;
            }


            if (m_attemptsSoFar == MAX_ATTEMPTS)
            {
                SetNewFlashingText("No more attempts.  You lose.");


                MainThread.BeginInvokeOnMainThread(() =>
                {
                    buttonGO.IsEnabled = false;
                    answerEntryBox.IsEnabled = false;

                });


                return;
            }


            // While a flash is still counting down, DrawNewAlternatingText keeps rewriting its
            // message, so this clear only holds once the flashing has finished.
            updateResultTextBox_inUIthread("");

                     
            answerEntryBox.Focus();
        }


        /// <summary>
        /// Called on every timer tick and advances at most one letter per call. It moves from the
        /// end of word one to letter 0 of word two, and after word two's last letter it scores the
        /// guess.
        /// </summary>
        void DoRevealAnswerSwipe()
        {
            if(!m_bDoingRevealAnswerSwipe)
            {
                return;
            }

            // Throttles reveal steps to m_timeSpanBetweenLetterReveals.
            if(DateTime.Now < m_timeOflastLetterReveal + m_timeSpanBetweenLetterReveals)
            {
                return;
            }
            m_timeOflastLetterReveal = DateTime.Now;

            List<Button> wordOneButtonLetters, wordTwoButtonLetters;
            GetWord_letterButtonsLists_forCurrentAttempt(out wordOneButtonLetters, out wordTwoButtonLetters);

            m_wordLogic.updateLetterColour_forNthLetterOfNthWord(
                                m_revealAnswerSwipe_currWordIndex, m_revealAnswerSwipe_currLetterIndex,
                                m_firstEnteredWord, m_secondEnteredWord,
                                wordOneButtonLetters, wordTwoButtonLetters);



           

            m_revealAnswerSwipe_currLetterIndex++;

            if (m_revealAnswerSwipe_currWordIndex == WordLogic.FIRST_WORD)
            {
                if (m_revealAnswerSwipe_currLetterIndex >= m_firstEnteredWord.Length)
                {
                    m_revealAnswerSwipe_currWordIndex = WordLogic.SECOND_WORD;
                    m_revealAnswerSwipe_currLetterIndex = 0;
                }
            }
            else if(m_revealAnswerSwipe_currWordIndex == WordLogic.SECOND_WORD)
            {

                if (m_revealAnswerSwipe_currLetterIndex >= m_secondEnteredWord.Length)
                {
                    // Scoring increments m_attemptsSoFar before the flag is cleared, so no further
                    // reveal step reads the finished row.
                    DealWithWordsResult(m_firstEnteredWord, m_secondEnteredWord);

                    m_bDoingRevealAnswerSwipe = false;
                }
            }

            return;


        }


        /// <summary>
        /// Queues the assignment on the UI thread, so it can be called from the timer thread.
        /// </summary>
        void updateResultTextBox_inUIthread(string newText)
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                theResultText.Text = newText;

            });
        }

        /// <summary>
        /// Restarts the flash with 30 ticks. The alternator starts false, so the first drawn tick
        /// is black and the next one red.
        /// </summary>
        void SetNewFlashingText(string mess)
        {
            m_textToFlash = mess;

            m_resultText_flashAlternator = false;
            m_numResultTextFlashesRemaining = 30;
        }


        /// <summary>
        /// Must run on the UI thread; the timer queues it there on every tick. Once the count
        /// reaches zero, the text is left as is and the colour is set back to black.
        /// </summary>
        void DrawNewAlternatingText()
        {
            // flash the result text until m_numResultTextFlashesRemaining runs out
            if (m_numResultTextFlashesRemaining > 0)
            {
                theResultText.Text = m_textToFlash;
                if(m_resultText_flashAlternator == true)
                {
                    theResultText.TextColor = Color.Red;
                }
                else
                {
                    theResultText.TextColor = Color.Black;
                }

                m_resultText_flashAlternator = !m_resultText_flashAlternator;

                m_numResultTextFlashesRemaining--;

            }
            else
            {
                if (theResultText.TextColor != Color.Black)
                {
                    theResultText.TextColor = Color.Black;
                }
            }

        }
    }



}
