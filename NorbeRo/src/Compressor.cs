/*
 * Gzip compression and decompression of byte arrays in memory. Decompress reads in chunks through
 * a static 10000-byte buffer that every call shares, and TestCompress round-trips a 10000-byte
 * pattern through both methods.
 */
using System.IO;
using System.IO.Compression;


namespace NorbeRo
{
    public class Compressor
    {
        public static byte[] m_decompressedBuffer = new byte[10000];

        public static byte[] Compress(byte[] raw)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                // leaveOpen is true so that the MemoryStream is still readable after the
                // GZipStream is disposed. Disposing writes the last compressed data, so ToArray
                // must come after this using block.
                using (GZipStream gzip = new GZipStream(memory,
                    CompressionMode.Compress, true))
                {
                    gzip.Write(raw, 0, raw.Length);
                }
                return memory.ToArray();
            }
        }

        // returns result in decompressedBytes
        public static bool Decompress(byte[] gzip, ref byte[] decompressedBytes, CLoggingBase logger)
        {
            using (GZipStream stream = new GZipStream(new MemoryStream(gzip),
                CompressionMode.Decompress))
            {
                byte[] buffer = m_decompressedBuffer;

                using (MemoryStream memory = new MemoryStream())
                {
                    int count = 0;

                    // keep reading until the stream is exhausted
                    do
                    {
                        try
                        {
                            // A return of 0 means the end of the decompressed data and ends the
                            // loop.
                            count = stream.Read(buffer, 0, buffer.Length);
                            if (count > 0)
                            {
                                memory.Write(buffer, 0, count);
                            }
                        }
                        catch (System.Exception err)
                        {
                            if (logger != null)
                                logger.WriteLog(TextColour.red, $"exception decompressing data: {err.ToString()}");
                            // Read errors are logged when a logger is given and return false,
                            // leaving decompressedBytes unchanged.
                            return false;
                        }

                    } while (count > 0);

                    decompressedBytes = memory.ToArray();
                    return true;
                }
            }
        }

        public static void TestCompress()
        {
            // create string with just X
            byte[] raw = System.Text.Encoding.ASCII.GetBytes(new string('X', 10000));

            // fill with byte values in range [0 - 255]
            int q = 0;
            for (int num = 0; num < 10000; num++)
            {
                raw[num] = (byte)q;
                q++;
                if (q >= 256)
                    q = 0;
            }

            // Passing m_decompressedBuffer by ref makes the shared buffer refer to the
            // decompressed result afterwards.
            Decompress(Compress(raw), ref m_decompressedBuffer, null);

            Globals.m_junk = 1;
        }

    }
}
