/*
 * Pairs one ParcelInfo with one DelivAddress and nests their tagged text inside two outer blocks.
 * Writing asks each part for its own entries and wraps them with TAGwriter in the
 * TAGS_ABOVE_AND_BELOW format. Reading reverses this: it pulls the two blocks out of the top-level
 * tags and hands each block's contents to the matching part's reader. Both parts are replaced with
 * new blank objects before reading, so a missing block leaves its part at its defaults.
 */
using System.Collections.Generic;
using System.Text;

namespace NorbeRo
{
    public class Delivery
    {
        private ParcelInfo m_parcelInfo;
        private DelivAddress m_delivAddress;

        const string PARCELINFO_TAG = "PARCELINFO";
        /// <summary>
        /// The tag text written and looked up is this constant's literal value, so text written
        /// with any other value will not match on reading.
        /// </summary>
        const string DELIVADDRESS_TAG = "DELIVADDRESS_TAG";


        public Delivery()
        {
            InitClearDeliveryData();            
        }

        /// <summary>
        /// Each part's constructor clears its fields first, and then the object initialiser assigns
        /// the given values.
        /// </summary>
        public Delivery(string col, string size, string shape, int quanity, 
        string street, string postcode)
        {
            m_parcelInfo = new ParcelInfo()
            {
            m_colourStr = col, m_sizeStr = size, m_shapeStr = shape,
            m_quantity = quanity
        };
        m_delivAddress = new DelivAddress()
        {
            m_street = street, m_postCode = postcode
        };
        }


        /// <summary>
        /// Runs from the parameterless constructor and at the start of each read, so nothing from
        /// an earlier read survives into the new one.
        /// </summary>
        void InitClearDeliveryData()
        {
            m_parcelInfo = new ParcelInfo();
            m_delivAddress = new DelivAddress();
        }

        public string Write_XML_TAGS_toString()
        {
            StringBuilder sb = new StringBuilder();

            // parcel info tag
            string parcelInfoTags = m_parcelInfo.Write_XML_TAGS_toString();
            string parcelInfoStr = TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(
                PARCELINFO_TAG, parcelInfoTags,
                XML_TAG_FORMAT.TAGS_ABOVE_AND_BELOW);
            sb.Append(parcelInfoStr);

            // Deliv Address
            string delivAddress = m_delivAddress.Write_XML_TAGS_toString();
            string delivAddressStr = TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(
                DELIVADDRESS_TAG, delivAddress, XML_TAG_FORMAT.TAGS_ABOVE_AND_BELOW);
            sb.Append(delivAddressStr);

            return sb.ToString();
        }

        public void FillDeliveryFromXMLstring(string fullXMLstr)
        {
            // clear existing data
            InitClearDeliveryData();

            // read main TAG's
            var topLevelTags = new List<SingleTAG>();
            TAGreader.ReadAllTopLevelTAGS_fromString(fullXMLstr, out topLevelTags);

            // parcel info
            if (TAGparser.GetMatchingTAGdata_asString(topLevelTags, (PARCELINFO_TAG), out string strTagData))
            {
                // Only the block's contents are passed, so the part's reader sees its own COLOUR,
                // SIZE, SHAPE and QUANTITY entries as top-level tags.
                m_parcelInfo.Read_XML_TAGS_fromString(strTagData);
            }
            
            // deliv address
            if (TAGparser.GetMatchingTAGdata_asString(topLevelTags, (DELIVADDRESS_TAG),
                out string strTagData2))
            {
                m_delivAddress.ReadDelivAddress_fromXMLstr(strTagData2);
            }            
        }
    }
}
