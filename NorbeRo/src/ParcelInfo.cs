/*
 * Holds a parcel's colour, size, shape and quantity and turns them into tagged text and back.
 * Writing emits one entry per field through TAGwriter, with the quantity written as decimal text.
 * Reading clears the fields, lists the input's top-level tags with TAGreader, and copies back each
 * value TAGparser finds, reading the quantity through the integer lookup. A field whose tag is
 * absent keeps its cleared value, "" or 0.
 */
using System.Collections.Generic;
using System.Text;


namespace NorbeRo
{
    public class ParcelInfo
    {
        public string m_colourStr = "";
        public string m_sizeStr = "";
        public string m_shapeStr = "";
        /// <summary>
        /// Stays 0 when the quantity tag is absent or GetMatchingTAGdata_asInteger returns false.
        /// </summary>
        public int m_quantity = 0;

        private const string COLOUR_TAG = "COLOUR";
        private const string SIZE_TAG = "SIZE";
        private const string SHAPE_TAG = "SHAPE";
        private const string QUANTITY_TAG = "QUANTITY";

        public ParcelInfo()
        {
            InitClearParcelInfo();
        }

        void InitClearParcelInfo()
        {
            m_colourStr = "";
            m_sizeStr = "";
            m_shapeStr = "";
            m_quantity = 0;
        }

        public string Write_XML_TAGS_toString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(COLOUR_TAG, m_colourStr,
                XML_TAG_FORMAT.SINGLE_LINE_withNewLineTerminator));
            sb.Append(TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(SIZE_TAG, m_sizeStr,
                XML_TAG_FORMAT.SINGLE_LINE_withNewLineTerminator));
            sb.Append(TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(SHAPE_TAG, m_shapeStr,
                XML_TAG_FORMAT.SINGLE_LINE_withNewLineTerminator));
            // Interpolation turns the number into text, so 12 is written as 12, which the integer
            // lookup turns back into 12 on reading.
            sb.Append(TAGwriter.WriteTAG_openCloseAndContents_withNewLines_andTabs(QUANTITY_TAG, ($"{m_quantity}"),
                XML_TAG_FORMAT.SINGLE_LINE_withNewLineTerminator));

            return sb.ToString();
        }

        /// <summary>
        /// Tags are looked up by name, so the reading order here differs from the writing order
        /// without any effect on the result.
        /// </summary>
        public void Read_XML_TAGS_fromString(string allTagsStr)
        {
            // clear existing data
            InitClearParcelInfo();

            var topLevelTags = new List<SingleTAG>();
            TAGreader.ReadAllTopLevelTAGS_fromString(allTagsStr, out topLevelTags);

            // shape?
            string str;
            // The same str variable is reused for every string lookup; each field is set only when
            // its own lookup succeeds.
            if (TAGparser.GetMatchingTAGdata_asString(topLevelTags, SHAPE_TAG, out str))
            {
                m_shapeStr = str;
            }
            
            // colour?
            if (TAGparser.GetMatchingTAGdata_asString(topLevelTags, COLOUR_TAG, out str))
            {
                m_colourStr = str;
            }
            
            // quanity?
            if (TAGparser.GetMatchingTAGdata_asInteger(topLevelTags, QUANTITY_TAG, out int num))
            {
                m_quantity = num;
            }
            
            // size?
            if (TAGparser.GetMatchingTAGdata_asString(topLevelTags, SIZE_TAG, out str))
            {
                m_sizeStr = str;
            }          
        }
    }
}
