/*
 * Checks text scanning, compression, message packing and MODBUS float conversion. CSscanf reads
 * integers and doubles out of text using a format with {n} or %d placeholders. It returns how many
 * values it found and empties the list when the text does not fit. The packing tests use one
 * four-byte message ID for both packing and unpacking and log through the instance's logger, so
 * the refusal test can count exactly the lines its refusals log.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class ScanAndSerializeTests
    {
        /// <summary>
        /// Not readonly, because the packing calls take it by ref.
        /// </summary>
        private byte[] m_messageID = { 0xA1, 0xB2, 0xC3, 0xD4 };
        private readonly CLoggingBase m_logger = new CLoggingBase();

        /// <summary>
        /// xUnit builds one instance per test, so every test in the class runs under the German
        /// culture.
        /// </summary>
        public ScanAndSerializeTests()
        {
            // A comma-decimal culture, since scanned text writes its doubles with a dot whatever
            // the machine's culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        }

        [Fact]
        public void CSscanf_readsIntsAndDoubles_byBracesOrPercentD()
        {
            List<int> intList = new List<int>();
            Assert.Equal(2, CSscanf.Scan("T=12 P=-3", "T={0} P={1}", ref intList));
            Assert.Equal(new List<int> { 12, -3 }, intList);

            // %d works like {0}, and the list is replaced on each scan, so only 7 remains from
            // this call.
            Assert.Equal(1, CSscanf.Scan("count 7", "count %d", ref intList));
            Assert.Equal(new List<int> { 7 }, intList);
            // A placeholder may also start the format.
            Assert.Equal(1, CSscanf.Scan("7 apples", "%d apples", ref intList));
            Assert.Equal(new List<int> { 7 }, intList);
            // A number in the format's own text is matched, not returned.
            Assert.Equal(1, CSscanf.Scan("CH1 level 5", "CH1 level {0}", ref intList));
            Assert.Equal(new List<int> { 5 }, intList);

            string searchString = "x=1.5,y=-2.25";
            List<double> doubleList = new List<double>();
            // Under the German culture "1.5" and "-2.25" are still read with the dot as the
            // decimal point.
            Assert.Equal(2, CSscanf.Scan(ref searchString, "x={0},y={1}", ref doubleList));
            Assert.Equal(new List<double> { 1.5, -2.25 }, doubleList);
        }

        [Fact]
        public void CSscanf_givesZero_forTextThatDoesNotFit()
        {
            List<int> intList = new List<int> { 99 };

            Assert.Equal(0, CSscanf.Scan("T=12", "P={0}", ref intList));
            // The list held 99 beforehand, so a miss empties it.
            Assert.Empty(intList);
            // Text left over after the end of the format means no match.
            Assert.Equal(0, CSscanf.Scan("T=12 extra 5", "T={0}", ref intList));
            // The literal "CH1" must match exactly, so "CH2" fails.
            Assert.Equal(0, CSscanf.Scan("CH2 level 5", "CH1 level {0}", ref intList));
            // "3-4" is no number, and the blocks before it alone don't make a match.
            Assert.Equal(0, CSscanf.Scan("a 1 b 3-4", "a {0} b ", ref intList));
            // Empty text matches nothing.
            Assert.Equal(0, CSscanf.Scan("", "T={0}", ref intList));
        }

        [Fact]
        public void Compressor_givesTheBytesBackWhole()
        {
            // The data is 25000 bytes cycling through 0 to 250, so it repeats and is not all one
            // value.
            byte[] raw = Enumerable.Range(0, 25000).Select(i => (byte)(i % 251)).ToArray();
            byte[] decompressed = null;

            byte[] compressed = Compressor.Compress(raw);

            Assert.True(Compressor.Decompress(compressed, ref decompressed, m_logger));
            Assert.Equal(raw, decompressed);
        }

        [Fact]
        public void HeaderAndData_arePackedAndUnpacked()
        {
            byte[] packet = MessageStringAndDataSerializer.MessageHeaderAndData_to_ByteArray(ref m_messageID, "SCORE", new byte[] { 5, 6, 7 }, m_logger);
            // The packet is 20 bytes: 12 fixed bytes, then the 5 characters of "SCORE" and the 3
            // data bytes.
            Assert.Equal(12 + 5 + 3, packet.Length);

            string header = "";
            byte[] userData = null;
            Assert.True(MessageStringAndDataSerializer.ByteArray_to_MessageHeaderAndData(ref m_messageID, ref packet, ref header, ref userData, m_logger));
            Assert.Equal("SCORE", header);
            Assert.Equal(new byte[] { 5, 6, 7 }, userData);
        }

        [Fact]
        public void WrongIDsAndLengthsThatDoNotFit_areRefused_andTheLengthsLogged()
        {
            byte[] packet = MessageStringAndDataSerializer.MessageHeaderAndData_to_ByteArray(ref m_messageID, "SCORE", new byte[] { 5, 6, 7 }, m_logger);
            byte[] threeByteID = { 1, 2, 3 };
            // An ID that is not four bytes long is refused with null.
            Assert.Null(MessageStringAndDataSerializer.MessageHeaderAndData_to_ByteArray(ref threeByteID, "SCORE", null, m_logger));

            string header = "unchanged";
            byte[] userData = null;
            byte[] otherID = { 1, 2, 3, 4 };
            // Neither the short ID above nor this foreign ID writes a log line, so the log is
            // still empty.
            Assert.False(MessageStringAndDataSerializer.ByteArray_to_MessageHeaderAndData(ref otherID, ref packet, ref header, ref userData, m_logger));
            Assert.Empty(m_logger.m_screenMessageList.GetScreenMessagesListCopy(100));

            // Cutting the 20-byte packet to 15 leaves fewer bytes than the lengths inside it
            // announce.
            byte[] cutPacket = packet.Take(15).ToArray();
            Assert.False(MessageStringAndDataSerializer.ByteArray_to_MessageHeaderAndData(ref m_messageID, ref cutPacket, ref header, ref userData, m_logger));
            // A refused packet leaves the header as it was.
            Assert.Equal("unchanged", header);
            SCREEN_MESSAGE loggedLine = Assert.Single(m_logger.m_screenMessageList.GetScreenMessagesListCopy(100));
            Assert.Equal(TextColour.red, loggedLine.m_textColour);
            Assert.Equal("header and data lengths do not fit received UDP message", loggedLine.m_message);
        }

        [Fact]
        public void Float_throughTheTwoMODBUSregisters_andBack()
        {
            // 1.0f is 0x3F800000 in IEEE 754, so the low 16 bits go into the first register and
            // the high 16 bits into the second.
            Converters.float32_to_MODBUSregisters(1.0f, out ushort reg_one, out ushort reg_two);
            Assert.Equal((0x0000, 0x3F80), (reg_one, reg_two));
            Assert.Equal(1.0f, Converters.MODBUSregisters_to_Float32(reg_one, reg_two));

            ushort[] dataArr = new ushort[2];
            // The double is narrowed to a 32-bit float, and -123.25 is exact as a float, so it
            // comes back unchanged.
            Converters.FillFirstTwo_UInt16_arrSlots_fromSingle32bitDoubleValue(dataArr, -123.25);
            Assert.Equal(-123.25f, Converters.MODBUSregisters_to_Float32(dataArr[0], dataArr[1]));
        }
    }
}
