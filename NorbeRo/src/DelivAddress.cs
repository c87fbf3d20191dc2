/*
 * Holds the street and post code of a delivery and turns them into tagged text and back.
 * Write_XML_TAGS_toString passes a STREET entry and then a POSTCODE entry to TAGwriter.
 * ReadDelivAddress_fromXMLstr first blanks both fields, lists the input's top-level tags with
 * TAGreader, and copies back each value TAGparser reports as found, so a tag missing from the
 * input leaves its field as "".
 */
using System.Collections.Generic;
using System.Text;


namespace NorbeRo
{
    public class DelivAddress
    {
        public string m_street = "";
        public string m_postCode = "";

        /// <summary>
        /// Writing and reading share these names, so changing one changes both what is written and
        /// which tags are read back.
        /// </summary>
        private const string STREET_TAG = "STREET";
        private const string POSTCODE_TAG = "POSTCODE";

        public DelivAddress()
        {
            InitClearDelivAddress();
        }

        void InitClearDelivAddress()
        {
            m_street = "";
            m_postCode = "";
        }

        public string Write_XML_TAGS_toString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(STREET_TAG, m_street,
                XML_TAG_FORMAT.SINGLE_LINE_withNewLineTerminator));
            sb.Append(TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(POSTCODE_TAG, m_postCode,
                XML_TAG_FORMAT.SINGLE_LINE_withNewLineTerminator));

            return sb.ToString();
        }


        public void ReadDelivAddress_fromXMLstr(string allTagsStr)
        {
            // clear existing data
            InitClearDelivAddress();

            var topLevelTags = new List<SingleTAG>();
            TAGreader.ReadAllTopLevelTAGS_fromString(allTagsStr, out topLevelTags);

            // street?
            if (TAGparser.GetMatchingTAGdata_asString(topLevelTags, STREET_TAG, out string str))
            {
                m_street = str;
            }
            
            // postcode?
            if (TAGparser.GetMatchingTAGdata_asString(topLevelTags, POSTCODE_TAG, out string str2))
            {
                m_postCode = str2;
            }
            
        }
    }
}
