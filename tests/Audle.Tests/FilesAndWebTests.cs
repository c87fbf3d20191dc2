using System;
using System.IO;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class FilesAndWebTests : IDisposable
    {
        private readonly string m_tempFolder = Directory.CreateTempSubdirectory("audleFiles").FullName;

        public void Dispose()
        {
            Directory.Delete(m_tempFolder, true);
        }

        [Fact]
        public void WebPageScanner_readsATextFile_byItsFileAddress()
        {
            string filePath = Path.Combine(m_tempFolder, "info.txt");
            File.WriteAllText(filePath, "words=\"cat dog\"\n");

            Assert.True(WebPageScanner.GetAllWebpageText(new Uri(filePath).AbsoluteUri, out string text));
            Assert.Equal("words=\"cat dog\"\n", text);

            Assert.False(WebPageScanner.GetAllWebpageText(new Uri(Path.Combine(m_tempFolder, "missing.txt")).AbsoluteUri, out text));
        }

        [Fact]
        public void GetSingleLineStringDataFromFile_findsTheKeysValue()
        {
            string filePath = Path.Combine(m_tempFolder, "settings.txt");
            File.WriteAllText(filePath, "width=640\r\nheight=480\r\n");

            string value = "";
            Assert.True(StringFuncs.GetSingleLineStringDataFromFile(filePath, "height=", ref value));
            Assert.Equal("480", value);

            // value still holds "480" from the earlier call, so the empty result shows that a miss
            // clears it.
            Assert.False(StringFuncs.GetSingleLineStringDataFromFile(filePath, "depth=", ref value));
            Assert.Equal("", value);
        }
    }
}
