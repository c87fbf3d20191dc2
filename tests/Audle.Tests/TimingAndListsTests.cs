/*
 * These tests check time range overlaps, two kinds of screen message list, the number generator,
 * the worker thread, event rate counting and the small CCommon and INTLIST helpers. Several tests
 * depend on the wall clock or on thread timing, so they use sleeps and bounded waits rather than
 * exact times.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class TimingAndListsTests
    {
        /// <summary>
        /// Each row gives hours added to one fixed day and the overlap expected in whole hours.
        /// Ranges that only touch or do not meet give zero, not a negative span.
        /// </summary>
        [Theory]
        [InlineData(1, 2, 2, 3, 0)]     // A ends where B starts
        [InlineData(5, 6, 1, 3, 0)]     // B ends before A starts
        [InlineData(1, 10, 3, 5, 2)]    // B inside A
        [InlineData(3, 5, 1, 10, 2)]    // A inside B
        [InlineData(4, 10, 1, 6, 2)]    // B starts first, A ends last
        [InlineData(10, 12, 11, 13, 1)] // A starts first, B ends last
        public void TimeRangeOverlap_coversEachCase(int aStartHour, int aEndHour, int bStartHour, int bEndHour, int expectedOverlapHours)
        {
            DateTime day = new DateTime(2024, 5, 1);
            CTimeRange rangeA = new CTimeRange(day.AddHours(aStartHour), day.AddHours(aEndHour));
            CTimeRange rangeB = new CTimeRange(day.AddHours(bStartHour), day.AddHours(bEndHour));

            Assert.Equal(TimeSpan.FromHours(expectedOverlapHours), CTimeRange.GetOverlapBetweenTimeRanges(rangeA, rangeB));
        }

        [Fact]
        public void ScreenMessages_showTheNewestOldestFirst_andOldOnesAreRemovedByAge()
        {
            CScreenMessages screenMessages = new CScreenMessages();
            screenMessages.AddScreenMessage("one", TimeSpan.Zero);
            screenMessages.AddScreenMessage("two", TimeSpan.Zero);
            screenMessages.AddScreenMessage("three", TimeSpan.Zero);

            // Asking for 2 gives the newest two messages with the older one first. Each line is
            // "time, text", and lines are separated by "\r\n".
            string[] shownLines = screenMessages.GetRecentMessagesText(2).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, shownLines.Length);
            Assert.EndsWith(", two", shownLines[0]);
            Assert.EndsWith(", three", shownLines[1]);
            // The text before the first comma is parsed back into a time, which must be within a
            // minute of now, so the time is stamped when the message is added.
            Assert.True(TimeFuncs.StringToDateTime(shownLines[0].Substring(0, shownLines[0].IndexOf(',')), out DateTime shownTime));
            Assert.True((DateTime.Now - shownTime).TotalMinutes < 1);

            // A maximum age of one hour keeps all three messages. A negative age makes every
            // message too old, so they are all removed and the text is empty.
            screenMessages.RemoveOldMessagesFromList(TimeSpan.FromHours(1));
            Assert.Equal(3, screenMessages.GetRecentMessagesText(10).Split("\r\n", StringSplitOptions.RemoveEmptyEntries).Length);
            screenMessages.RemoveOldMessagesFromList(TimeSpan.FromSeconds(-1));
            Assert.Equal("", screenMessages.GetRecentMessagesText(10));
        }

        [Fact]
        public void ScreenMessageList_dropsTheOldestPastItsLimit_andFlagsChanges()
        {
            ScreenMessageList messageList = new ScreenMessageList();
            // A new list reports a change once. The call clears the flag, so the second call
            // returns false.
            Assert.True(messageList.HaveMessagesChanged_andClearFlag());
            Assert.False(messageList.HaveMessagesChanged_andClearFlag());

            messageList.GetScreenMessagesListCopy(2);
            messageList.AddScreenMessage("a");
            messageList.AddScreenMessage("b", TextColour.red);
            messageList.AddAdditionalMessages(new List<string> { "c" });

            Assert.True(messageList.HaveMessagesChanged_andClearFlag());
            List<SCREEN_MESSAGE> kept = messageList.GetScreenMessagesListCopy(2);
            Assert.Equal(new[] { "b", "c" }, kept.ConvertAll(message => message.m_message));
            Assert.Equal(TextColour.red, kept[0].m_textColour);
            // The absence of "a" in the full text shows that it was dropped from the list itself
            // and not only left out of the copy.
            Assert.DoesNotContain(": a\r\n", messageList.GetAllMessagesString());

            messageList.ClearMessages();
            Assert.Empty(messageList.GetScreenMessagesListCopy(2));
        }

        [Fact]
        public void RanNumGen_givesItsCommentedSequence_andMinus99ForAMaxOfZero()
        {
            CRanNumGen ranNumGen = new CRanNumGen();
            // A fresh generator gives the fixed run 7, 9, 0 for a maximum of 10. A maximum of 0
            // gives -99 instead of dividing by zero.
            Assert.Equal(new[] { 7, 9, 0 }, new[] { ranNumGen.GetNext(10), ranNumGen.GetNext(10), ranNumGen.GetNext(10) });
            Assert.Equal(-99, ranNumGen.GetNext(0));

            Assert.Equal(0, new CRanNumGen(403).GetNext(10));
            // 12 holds a 1, so the modulus is 103: (1 + 12) * 7 % 103 = 91.
            Assert.Equal(91, new CRanNumGen(-12).GetNext(100));
        }

        [Fact]
        public void WorkerThread_callsBackUntilTerminated()
        {
            int numCalls = 0;
            CWthread workerThread = new CWthread();

            // The callback runs repeatedly on another thread, so the count is raised with
            // Interlocked and read with Volatile.
            workerThread.StartWorkerThread(unused => { Interlocked.Increment(ref numCalls); Thread.Sleep(1); });
            // The wait is bounded at five seconds so that a thread which never calls back fails
            // the test instead of hanging it.
            SpinWait.SpinUntil(() => Volatile.Read(ref numCalls) > 3, TimeSpan.FromSeconds(5));
            workerThread.TerminateWorkerThread();
            int numCallsAtEnd = Volatile.Read(ref numCalls);
            // The 50 ms pause gives any stray callback time to run, and the equal counts show that
            // none ran after TerminateWorkerThread returned.
            Thread.Sleep(50);

            Assert.True(numCallsAtEnd > 3);
            Assert.Equal(numCallsAtEnd, Volatile.Read(ref numCalls));
        }

        [Fact]
        public void EventRates_comeFromTheCountedEvents()
        {
            EventsPerSecCounter counter = new EventsPerSecCounter(TimeSpan.FromMilliseconds(50));
            counter.IncEventCounter_andUpdateEventsPerSec();    // first update, over centuries
            for (int i = 0; i < 9; i++)
            {
                counter.IncEventCounter_andUpdateEventsPerSec();
            }
            // Sleeping 100 ms passes the 50 ms interval, so the next increment works out a new
            // rate.
            Thread.Sleep(100);
            counter.IncEventCounter_andUpdateEventsPerSec();

            counter.GetEventsPerSec(out double eventsPerSec, out double rollAvEventsPerSec);
            // Ten events over at least 100 ms.
            Assert.InRange(eventsPerSec, 10, 100);
            // After this single real update, the rolling average is expected to equal a tenth of
            // the new rate, to six decimal places.
            Assert.Equal(eventsPerSec / 10, rollAvEventsPerSec, 6);

            int counted = 12;
            // 12 events over 250 ms give 12 * 1000 / 250 = 48 per second, and the count is reset
            // to zero. The same 12 over 300 ms give 40.
            Assert.Equal(48, CCommon.GetFrequencyAndReset(ref counted, 250));
            Assert.Equal(0, counted);
            counted = 12;
            Assert.Equal(40, CCommon.GetFrequencyAndReset(ref counted, 300));
        }

        [Fact]
        public void IntListAndCommonHelpers()
        {
            INTLIST intList = new INTLIST();
            intList.Add(1);
            intList.Add(2);
            intList.Add(3);
            intList.Clear();
            intList.Add(9);
            Assert.Equal(9, intList.GetNth(0));
            // Slot 2 still gives 3 after Clear, so Clear does not wipe the stored values, and
            // Add(9) writes into slot 0 again.
            Assert.Equal(3, intList.GetNth(2));

            List<int> firstList = new List<int> { 1 };
            List<int> secondList = new List<int> { 2, 3 };
            // The items are appended in order and the second list is left empty.
            CCommon.Move2ndListItems_toFirstList(firstList, secondList);
            Assert.Equal(new List<int> { 1, 2, 3 }, firstList);
            Assert.Empty(secondList);

            bool bFlag = true;
            // The flag is returned and then reset, so a second check gives false.
            Assert.True(CCommon.CheckFlag_andReset(ref bFlag));
            Assert.False(CCommon.CheckFlag_andReset(ref bFlag));

            Assert.True(CCommon.StringToInteger("12", out int integer));
            Assert.Equal(12, integer);
            Assert.False(CCommon.StringToInteger("x", out integer));
            Assert.Equal(-99, integer);

            // The upper bound is exclusive, so (5, 6) can only give "5", and (1, 4) gives a value
            // from 1 to 3.
            Assert.Equal("5", CCommon.GetRandomInteger_betweenVals_asString(5, 6));
            Assert.InRange(int.Parse(CCommon.GetRandomInteger_betweenVals_asString(1, 4)), 1, 3);
        }
    }
}
