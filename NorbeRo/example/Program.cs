using System;
using System.Collections.Generic;
using System.Text;
using NorbeRo;

namespace NorbeRoExample
{
    /// <summary>
    /// A few of NorbeRo's classes on input of the example's own: a delivery written as tags and
    /// read back, numbers scanned out of a line, and a compression round trip.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // delivery, written as tags and read back
            Delivery delivery = new Delivery("blue", "small", "box", 3, "12 Mill Lane", "ZX9 8YW");
            string deliveryTags = delivery.Write_XML_TAGS_toString();
            Console.WriteLine("Delivery written as tags:");
            Console.Write(deliveryTags);

            Delivery readBackDelivery = new Delivery();
            readBackDelivery.FillDeliveryFromXMLstring(deliveryTags);
            Console.WriteLine($"read back whole: {readBackDelivery.Write_XML_TAGS_toString() == deliveryTags}");

            // numbers out of a line of text
            List<int> scannedInts = new List<int>();
            int numFound = CSscanf.Scan("T=21 P=-4", "T={0} P={1}", ref scannedInts);
            Console.WriteLine($"CSscanf found {numFound} numbers in \"T=21 P=-4\": {StringFuncs.IntListToString(ref scannedInts, ", ")}");

            // compression round trip
            byte[] raw = Encoding.ASCII.GetBytes("Audle, Audle, Audle, Audle, Audle, Audle, Audle, Audle!");
            byte[] compressed = Compressor.Compress(raw);
            byte[] decompressed = null;
            CLoggingBase logger = new CLoggingBase();
            bool bDecompressedOK = Compressor.Decompress(compressed, ref decompressed, logger);
            Console.WriteLine($"compressed {raw.Length} bytes to {compressed.Length}; decompressed: {bDecompressedOK}, \"{Encoding.ASCII.GetString(decompressed)}\"");
        }
    }
}
