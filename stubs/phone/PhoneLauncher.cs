// Stand-in for the phone itself, the host's part and no more: launches MainActivity as Android
// does, pumps the main thread, shows the page as text whenever that text changes, and takes the
// player's taps and typing from standard input.
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Audle.Droid;
using SoundWordleCommon_namespace;
using Xamarin.Forms;

namespace StandIn
{
    public static class PhoneLauncher
    {
        private static volatile bool m_bQuitRequested = false;
        private static string m_lastShownPageText = "";

        /// <summary>
        /// The optional argument is the sound server's address, e.g.
        /// http://127.0.0.1:8000/soundFXfiles/
        /// </summary>
        public static void Main(string[] args)
        {
            Launch(args.Length > 0 ? args[0] : null);

            Thread commandReaderThread = new Thread(ReadCommands) { IsBackground = true };
            commandReaderThread.Start();

            while (!m_bQuitRequested)
            {
                PhoneMainThread.PumpUntil(() => m_bQuitRequested, TimeSpan.FromMilliseconds(100));
                ShowPageIfChanged();
            }
        }

        public static void Launch(string soundServerAddress)
        {
            if (soundServerAddress != null)
            {
                SoundWordleHelper.m_rootSoundWordle_soundsFXPath = soundServerAddress;
            }

            PhoneMainThread.LaunchActivity<MainActivity>();
        }

        /// <summary>
        /// Each command runs on the main thread, as a touch or a key press does; the end of the
        /// input quits.
        /// </summary>
        static void ReadCommands()
        {
            string commandLine;
            while ((commandLine = Console.ReadLine()) != null)
            {
                string command = commandLine;
                PhoneMainThread.Post(() => DoCommand(command));
            }

            PhoneMainThread.Post(() => DoCommand("quit"));
        }

        /// <summary>
        /// tap NAME, tap ROW COL, type TEXT or quit; false, with a line saying why, when the
        /// command can't be done.
        /// </summary>
        public static bool DoCommand(string commandLine)
        {
            string[] commandAndArgument = commandLine.Trim().Split(' ', 2);
            Page page = Application.Current.MainPage;

            if (commandAndArgument[0] == "quit")
            {
                m_bQuitRequested = true;
                return true;
            }
            if (commandAndArgument.Length == 2 && commandAndArgument[0] == "tap")
            {
                return Tap(page, commandAndArgument[1]);
            }
            if (commandAndArgument.Length == 2 && commandAndArgument[0] == "type")
            {
                return Type(page, commandAndArgument[1]);
            }

            Console.WriteLine("commands: tap NAME, tap ROW COL, type TEXT, quit");
            return false;
        }

        /// <summary>
        /// A Button is clicked and any other view takes the focus; a disabled view ignores the tap,
        /// as on a phone.
        /// </summary>
        static bool Tap(Page page, string viewNameOrRowAndCol)
        {
            VisualElement tappedView;
            string[] rowAndCol = viewNameOrRowAndCol.Split(' ');
            if (rowAndCol.Length == 2 && int.TryParse(rowAndCol[0], out int row) && int.TryParse(rowAndCol[1], out int col))
            {
                StackLayout tileRow = page.FindByName<StackLayout>("horizontalStackLayout_row" + row);
                tappedView = (tileRow != null && col >= 0 && col < tileRow.Children.Count) ? tileRow.Children[col] : null;
            }
            else
            {
                tappedView = page.FindByName<VisualElement>(viewNameOrRowAndCol);
            }

            if (tappedView == null || !tappedView.IsEnabled)
            {
                Console.WriteLine($"nothing to tap at {viewNameOrRowAndCol}");
                return false;
            }

            if (tappedView is Button tappedButton)
            {
                tappedButton.SendClicked();
            }
            else
            {
                tappedView.Focus();
            }
            return true;
        }

        /// <summary>
        /// One character at a time into the focused, enabled entry, as a keyboard does.
        /// </summary>
        static bool Type(Page page, string typedText)
        {
            Entry focusedEntry = page.Descendants().OfType<Entry>().FirstOrDefault(entry => entry.IsFocused && entry.IsEnabled);
            if (focusedEntry == null)
            {
                Console.WriteLine("no entry has the focus: tap it first");
                return false;
            }

            foreach (char typedChar in typedText)
            {
                focusedEntry.Text += typedChar;
            }
            return true;
        }

        static void ShowPageIfChanged()
        {
            string pageText = GetPageAsText(Application.Current.MainPage);
            if (pageText != m_lastShownPageText)
            {
                m_lastShownPageText = pageText;
                Console.WriteLine("------------------------------------------");
                Console.Write(pageText);
            }
        }

        /// <summary>
        /// One line a label, button, entry or grid row, in page order. A tile is its letter and
        /// its colour: G LightGreen, O Orange, x Gray, blank White.
        /// </summary>
        public static string GetPageAsText(Page page)
        {
            StringBuilder pageText = new StringBuilder();
            int tileRowIndex = 0;
            AppendElementText(page, pageText, ref tileRowIndex);
            return pageText.ToString();
        }

        static void AppendElementText(Element element, StringBuilder pageText, ref int tileRowIndex)
        {
            if (element is StackLayout tileRow && tileRow.Orientation == StackOrientation.Horizontal && tileRow.Children.Count > 0)
            {
                pageText.Append($"row {tileRowIndex++}: ");
                foreach (Button tile in tileRow.Children.OfType<Button>())
                {
                    pageText.Append(tile.BorderWidth == 0 ? "    " : $"[{(tile.Text ?? "").PadRight(1)}{GetTileColourLetter(tile.BackgroundColor)}]");
                }
                pageText.AppendLine();
                return;
            }

            if (element is Label label && !string.IsNullOrEmpty(label.Text))
            {
                pageText.AppendLine(label.Text);
            }
            else if (element is Button button && !string.IsNullOrEmpty(button.Text))
            {
                pageText.AppendLine($"[{button.Text}]" + (button.IsEnabled ? "" : " (disabled)"));
            }
            else if (element is Entry entry)
            {
                pageText.AppendLine($"answer: {entry.Text}" + (entry.IsFocused ? " (focused)" : "") + (entry.IsEnabled ? "" : " (disabled)"));
            }

            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                AppendElementText(child, pageText, ref tileRowIndex);
            }
        }

        static string GetTileColourLetter(Color tileColour)
        {
            if (tileColour == Color.LightGreen) return "G";
            if (tileColour == Color.Orange) return "O";
            if (tileColour == Color.Gray) return "x";
            if (tileColour == Color.White) return " ";
            return "?";
        }
    }
}
