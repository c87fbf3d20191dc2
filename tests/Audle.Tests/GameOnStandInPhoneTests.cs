using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SoundWordle;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace Audle.Tests
{
    /// <summary>
    /// Launches MainActivity on the stand-in phone as the launcher does, with a temporary folder as
    /// the sound server. The game's statics are shared, so every game test sits in this one class.
    /// </summary>
    public class GameOnStandInPhoneTests : IDisposable
    {
        /// <summary>
        /// This is the upper bound for every wait, and a condition still false at that point fails
        /// the test.
        /// </summary>
        private static readonly TimeSpan m_timeLimit = TimeSpan.FromSeconds(15);

        private readonly string m_soundServerFolder = Directory.CreateTempSubdirectory("audleSounds").FullName;
        private MainPage m_page;

        public void Dispose()
        {
            Directory.Delete(m_soundServerFolder, true);
        }

        void AddDaysFolder(string folderName, string infoText)
        {
            string daysFolder = Path.Combine(m_soundServerFolder, folderName);
            Directory.CreateDirectory(daysFolder);
            File.WriteAllText(Path.Combine(daysFolder, "info.txt"), infoText);
            // The clip is 1234 zero bytes, and the play tests look for that size in the player's
            // output, so the two numbers must agree.
            File.WriteAllBytes(Path.Combine(daysFolder, "clip.wav"), new byte[1234]);
        }

        void Launch(string soundServerAddress)
        {
            PhoneLauncher.Launch(soundServerAddress);
            // Read after launching, so that view lookups see the page of this launch.
            m_page = MainPage.m_pMainAppInst;
        }

        void LaunchWithWords(string words)
        {
            // Only the fallback day's folder is written, so a launch on any other day must take
            // the fallback.
            AddDaysFolder("2022_05_11", $"words=\"{words}\"\nsoundFile=\"clip.wav\"\n");
            Launch(new Uri(m_soundServerFolder).AbsoluteUri + "/");
            // The prompt text and a built row 0 are both required before returning, so every test
            // starts from a ready grid.
            PumpUntil(() => ResultText == "Enter two words above, then tap 'GO'" && GetTileRow(0).Count > 0);
        }

        void PumpUntil(Func<bool> condition)
        {
            Assert.True(PhoneMainThread.PumpUntil(condition, m_timeLimit), PhoneLauncher.GetPageAsText(m_page));
        }

        T GetView<T>(string name) where T : Element
        {
            return m_page.FindByName<T>(name);
        }

        string ResultText => GetView<Label>("theResultText").Text;

        Entry AnswerEntry => GetView<Entry>("answerEntryBox");

        List<Button> GetTileRow(int row)
        {
            // Each row is a StackLayout named by its index, and every child is cast to Button, the
            // spacer between the words included.
            return GetView<StackLayout>("horizontalStackLayout_row" + row).Children.Cast<Button>().ToList();
        }

        void Do(string command)
        {
            // DoCommand returns false when a command cannot be carried out, as the negative checks
            // show, and here any such refusal fails the test.
            Assert.True(PhoneLauncher.DoCommand(command));
        }

        /// <summary>
        /// Types the guess, taps GO until the row's reveal starts (a tap while the timer thread
        /// still ends the last attempt is ignored), and waits until the row is revealed and the
        /// entry cleared.
        /// </summary>
        void Guess(string guess, int row)
        {
            Do("type " + guess);
            PumpUntil(() =>
            {
                // GO is tapped only while the row's first tile is still white, so it is not
                // pressed again once the reveal has begun.
                if (GetTileRow(row)[0].BackgroundColor == Color.White)
                {
                    Do("tap buttonGO");
                }
                // A non-white last tile together with an empty entry is taken as the end of the
                // row's reveal.
                return GetTileRow(row).Last().BackgroundColor != Color.White && AnswerEntry.Text == "";
            });
        }

        [Fact]
        public void Launch_fallsBackTo2022_05_11_sizesTheGridToTheWords_andEnablesGO()
        {
            LaunchWithWords("cat dogs");

            // Three tiles, the spacer, then four.
            Assert.Equal(8, GetTileRow(0).Count);
            // Row 5 is the sixth and last attempt row, so all six rows are sized alike.
            Assert.Equal(8, GetTileRow(5).Count);
            Assert.True(GetView<Button>("buttonGO").IsEnabled);
            Assert.True(AnswerEntry.IsEnabled);
            // The entry starts with prompt text, which the tile-tap test shows being cleared.
            Assert.Equal("TYPE ANSWER HERE", AnswerEntry.Text);
        }

        [Fact]
        public void TodaysFolder_isPreferred_whenPresent()
        {
            // "bird song" gives 4 + spacer + 4 = 9 tiles, against 8 for the fallback's "cat dogs",
            // so the tile count shows which folder was read.
            AddDaysFolder(DateTime.Now.ToString("yyyy_MM_dd"), "words=\"bird song\"\nsoundFile=\"clip.wav\"\n");

            LaunchWithWords("cat dogs");

            Assert.Equal(9, GetTileRow(0).Count);
        }

        [Fact]
        public void UnreachableServer_saysServerUnavailable_andLeavesGOdisabled()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves that port with
            // nothing listening, so a connection to it is refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Launch($"http://127.0.0.1:{closedPort}/soundFXfiles/");

            PumpUntil(() => ResultText == "Server unavailable. Please check your connection");
            Assert.False(GetView<Button>("buttonGO").IsEnabled);
        }

        [Fact]
        public void InfoTxt_withoutASoundFileLine_saysFailedToReadServerInfo()
        {
            // This info.txt has a words line but no soundFile line.
            AddDaysFolder("2022_05_11", "words=\"cat dogs\"\n");

            Launch(new Uri(m_soundServerFolder).AbsoluteUri + "/");

            PumpUntil(() => ResultText == "Failed to read server info");
            Assert.False(GetView<Button>("buttonGO").IsEnabled);
        }

        /// <summary>
        /// Runs play with the console, where the stand-in player says what it plays, captured into
        /// playerOutput.
        /// </summary>
        void WithPlayerOutput(Action<StringWriter> play)
        {
            // Console output is shared by the whole process, so the earlier writer is put back in
            // finally even when the test fails.
            TextWriter consoleOut = Console.Out;
            StringWriter playerOutput = new StringWriter();
            // The synchronized wrapper serialises writes from other threads with the test's reads
            // of playerOutput.
            Console.SetOut(TextWriter.Synchronized(playerOutput));
            try
            {
                play(playerOutput);
            }
            finally
            {
                Console.SetOut(consoleOut);
            }
        }

        [Fact]
        public void Play_preparesAndStartsTheClip()
        {
            WithPlayerOutput(playerOutput =>
            {
                LaunchWithWords("cat dogs");

                Do("tap buttonPlaySound");

                // The output must name the clip inside the fallback day's folder along with its
                // full 1234-byte size.
                PumpUntil(() => playerOutput.ToString().Contains("/2022_05_11/clip.wav, 1234 bytes"));
                Assert.Equal(Color.White, GetView<Button>("buttonPlaySound").TextColor);
            });
        }

        [Fact]
        public void Play_afterTheClipFailedToLoad_triesAgainOnTheNextTap()
        {
            WithPlayerOutput(playerOutput =>
            {
                LaunchWithWords("cat dogs");
                string clipPath = Path.Combine(m_soundServerFolder, "2022_05_11", "clip.wav");
                // Moving the clip away makes the first tap fail to load it. Moving it back before
                // the second tap checks that the failure is not kept.
                File.Move(clipPath, clipPath + ".away");

                Do("tap buttonPlaySound");
                // Waiting for the button's white text marks the end of the failed attempt, and
                // only then is the clip restored.
                PumpUntil(() => GetView<Button>("buttonPlaySound").TextColor == Color.White);
                File.Move(clipPath + ".away", clipPath);
                Do("tap buttonPlaySound");

                PumpUntil(() => playerOutput.ToString().Contains("/2022_05_11/clip.wav, 1234 bytes"));
            });
        }

        [Fact]
        public void TileTap_focusesTheEntry_andTypingFillsTheCurrentRow()
        {
            LaunchWithWords("hello world");
            // Typing before anything is focused is refused.
            Assert.False(PhoneLauncher.DoCommand("type h"));

            // A tile tap focuses the entry and clears its prompt text.
            Do("tap 1 3");
            PumpUntil(() => AnswerEntry.IsFocused);
            Assert.Equal("", AnswerEntry.Text);

            // "hellow" fills the first word and starts the second. The entry gets a space after
            // the five letters, while the tiles hold only the letters, since the spacer's text
            // adds nothing to the concatenation.
            Do("type hellow");
            Assert.Equal("hello w", AnswerEntry.Text);
            Assert.Equal("hellow", string.Concat(GetTileRow(0).Select(tile => tile.Text)));

            // Letters beyond the ten that the two words hold are dropped, so "xyz" neither
            // lengthens the entry nor spills into row 1.
            Do("type orldxyz");
            Assert.Equal("hello world", AnswerEntry.Text);
            Assert.All(GetTileRow(1), tile => Assert.Equal("", tile.Text ?? ""));
        }

        [Fact]
        public void GO_withOneWordOrWrongLengths_saysWhy()
        {
            LaunchWithWords("cat dogs");
            Do("tap answerEntryBox");

            // A single word is refused before any length check.
            Do("type cat");
            Do("tap buttonGO");
            PumpUntil(() => ResultText == "Answer must contain two words");

            // Once a second word is present but the lengths are wrong, the lengths become the
            // complaint, and no tile is coloured because nothing is revealed.
            Do("type  dog");
            Do("tap buttonGO");
            PumpUntil(() => ResultText == "Not enough letters!");
            Assert.All(GetTileRow(0), tile => Assert.Equal(Color.White, tile.BackgroundColor));
        }

        [Fact]
        public void Guess_revealsTheTilesColours_andTheRightGuessWins()
        {
            LaunchWithWords("cat dogs");
            Do("tap answerEntryBox");

            // Against "cat dogs", t and c are in the first word but misplaced (orange) and a is in
            // place (green). In the second word d, o and s are in place (green) and x is in
            // neither word (gray). The white fourth tile is the spacer.
            Guess("tac doxs", 0);

            Color[] expectedColours = { Color.Orange, Color.LightGreen, Color.Orange, Color.White,
                                        Color.LightGreen, Color.LightGreen, Color.Gray, Color.LightGreen };
            Assert.Equal(expectedColours, GetTileRow(0).Select(tile => tile.BackgroundColor));
            Assert.Equal("tacdoxs", string.Concat(GetTileRow(0).Select(tile => tile.Text)));

            // The right answer on the second attempt goes into row 1.
            Guess("cat dogs", 1);

            PumpUntil(() => ResultText == "Correct, you won!");
            Assert.False(GetView<Button>("buttonGO").IsEnabled);
            Assert.False(AnswerEntry.IsEnabled);
            // The win message is later replaced by the tomorrow message, so the two are waited for
            // in turn.
            PumpUntil(() => ResultText == "There'll be another puzzle tomorrow!");
        }

        [Fact]
        public void SixWrongGuesses_lose()
        {
            LaunchWithWords("cat dogs");
            Do("tap answerEntryBox");

            for (int row = 0; row < 6; row++)
            {
                // "cot bogs" is wrong in every row, and each call waits for its row's reveal
                // before the next guess.
                Guess("cot bogs", row);
            }

            PumpUntil(() => ResultText == "No more attempts.  You lose.");
            Assert.False(GetView<Button>("buttonGO").IsEnabled);
            // After the loss GO is disabled, so the tap command reports failure.
            Assert.False(PhoneLauncher.DoCommand("tap buttonGO"));
        }

        [Fact]
        public void WordLogic_coloursByPlace_andChecksLengthsAndTwoWords()
        {
            // Forms is initialised here because this test builds Buttons without launching the
            // game.
            Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);
            WordLogic wordLogic = new WordLogic();
            wordLogic.m_soundFXwords[0] = "CAT";
            wordLogic.m_soundFXwords[1] = "DOGS";
            List<Button> tiles = new List<Button> { new Button(), new Button(), new Button() };

            for (int letterIndex = 0; letterIndex < 3; letterIndex++)
            {
                // Each letter of the guess "TAC" is coloured against the first word "CAT", giving
                // the same orange, green, orange as in the full game.
                wordLogic.updateLetterColour_forNthLetterOfNthWord(WordLogic.FIRST_WORD, letterIndex, "TAC", "DOGS", tiles, null);
            }

            Assert.Equal(new[] { Color.Orange, Color.LightGreen, Color.Orange }, tiles.Select(tile => tile.BackgroundColor));
            // Only the lengths 3 and 4 are compared, so "TAC GODS" passes though it is not the
            // answer.
            Assert.True(wordLogic.AreWordsTheCorrectLength("TAC", "GODS"));
            Assert.False(wordLogic.AreWordsTheCorrectLength("TAC", "GOD"));
            // A hyphen separates the two words as a space does, and the words come back in their
            // typed case, while three words are refused.
            Assert.True(wordLogic.DoesEntryContainTwoValidWords("tac-gods", out string firstWord, out string secondWord));
            Assert.Equal(("tac", "gods"), (firstWord, secondWord));
            Assert.False(wordLogic.DoesEntryContainTwoValidWords("tac gods x", out firstWord, out secondWord));
            // Lower-case "cat dogs" against the upper-case words set above is not an exact match.
            Assert.False(wordLogic.AreWordsAnExactWinningMatch("cat", "dogs"));
        }
    }
}
