/*
 * Checks geometry helpers and a few utilities. These cover the overlap area and outer bounds of
 * integer rectangles and the clamping of a double rectangle. They also check that a failed
 * decompression logs one red line and leaves the output null, and that two FastRandom instances
 * with one seed give the same numbers.
 */
using System.Collections.Generic;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class RectAndLoggingTests
    {
        [Fact]
        public void CRect_overlapIsTheSharedArea_andZeroWhenApart()
        {
            // The shared square runs from 5 to 10 on both axes, so its area is 5 × 5 = 25.
            Assert.Equal(25, CRect.GetOverlapBetween_CRects(new CRect(0, 0, 10, 10), new CRect(5, 5, 20, 20)));
            // The second rectangle starts at x = 20, past the first one's right edge at 10, so no
            // area is shared.
            Assert.Equal(0, CRect.GetOverlapBetween_CRects(new CRect(0, 0, 10, 10), new CRect(20, 0, 30, 10)));
        }

        [Fact]
        public void CRect_outerBounds_growFromAPointOnAResetRect()
        {
            CRect bounds = new CRect(1, 1, 2, 2);
            // After Reset the starting 1, 1, 2, 2 plays no part, and the two points alone decide
            // the bounds.
            bounds.Reset();

            bounds.UpdateOuterBoundsFromPoint(new POS2D() { x = 3, y = 4 });
            bounds.UpdateOuterBoundsFromPoint(new POS2D() { x = 10, y = -2 });

            // Left and right are the smallest and largest x (3 and 10), top and bottom the
            // smallest and largest y (-2 and 4).
            Assert.Equal((3, -2, 10, 4), (bounds.left, bounds.top, bounds.right, bounds.bottom));
        }

        [Fact]
        public void DRect_LimitRect_clampsEachEdgeIntoTheMaxRect()
        {
            DRect rect = new DRect(-5, 2, 50, 200);

            rect.LimitRect(new DRect(0, 0, 100, 100));

            // Left -5 is raised to 0 and bottom 200 is lowered to 100, while top 2 and right 50
            // already lie inside.
            Assert.Equal((0.0, 2.0, 50.0, 100.0), (rect.left, rect.top, rect.right, rect.bottom));
        }

        [Fact]
        public void Logger_holdsTheRedLine_thatDecompressLogsForBadData()
        {
            CLoggingBase logger = new CLoggingBase();
            byte[] decompressed = null;

            // These ten bytes are not valid compressed data.
            Assert.False(Compressor.Decompress(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, ref decompressed, logger));

            List<SCREEN_MESSAGE> loggedLines = logger.m_screenMessageList.GetScreenMessagesListCopy(100);
            Assert.Single(loggedLines);
            Assert.Equal(TextColour.red, loggedLines[0].m_textColour);
            Assert.StartsWith("exception decompressing data", loggedLines[0].m_message);
            Assert.Null(decompressed);
        }

        [Fact]
        public void FastRandoms_withOneSeed_giveOneSequence()
        {
            FastRandom first = new FastRandom(1234);
            FastRandom second = new FastRandom(1234);

            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(first.Next(), second.Next());
            }
        }
    }
}
