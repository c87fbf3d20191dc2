/*
 * Checks the tag text written for a delivery. Writing it, reading that text into an empty Delivery
 * and writing again must give the same text. A parcel whose quantity tag is missing or not a
 * number must end with quantity zero, while its other tags are still read.
 */
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class DeliveryTagsTests
    {
        [Fact]
        public void Delivery_writtenAsTags_isReadBackWhole()
        {
            Delivery delivery = new Delivery("red", "large", "cube", 12, "1 High Street", "AB1 2CD");
            string writtenTags = delivery.Write_XML_TAGS_toString();

            Delivery readBack = new Delivery();
            readBack.FillDeliveryFromXMLstring(writtenTags);

            Assert.Equal(writtenTags, readBack.Write_XML_TAGS_toString());
            Assert.Contains("<QUANTITY>12</QUANTITY>", writtenTags);
            Assert.StartsWith("<PARCELINFO>\r\n\t<COLOUR>red</COLOUR>\r\n", writtenTags);
        }

        [Theory]
        [InlineData("<COLOUR>blue</COLOUR>\r\n")]
        [InlineData("<COLOUR>blue</COLOUR>\r\n<QUANTITY>lots</QUANTITY>\r\n")]
        public void ParcelInfo_withQuantityMissingOrNotANumber_keepsZero(string parcelTags)
        {
            // Starting at 7 shows that the read resets the quantity to zero rather than keeping
            // the earlier value.
            ParcelInfo parcelInfo = new ParcelInfo() { m_quantity = 7 };

            parcelInfo.Read_XML_TAGS_fromString(parcelTags);

            Assert.Equal(0, parcelInfo.m_quantity);
            Assert.Equal("blue", parcelInfo.m_colourStr);
        }
    }
}
