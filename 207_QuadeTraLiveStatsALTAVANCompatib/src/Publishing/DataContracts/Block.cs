/*
 * Carries block counts as string attributes; TotalBlocks can carry a decimal part, which the
 * serial scoreboard builder cuts at the first '.' before parsing an integer.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public class Block
    {
        [XmlAttribute(AttributeName = "bs")]
        public string BlockSolo { get; set; }

        [XmlAttribute(AttributeName = "ba")]
        public string BlockAssists { get; set; }

        [XmlAttribute(AttributeName = "be")]
        public string BlockErrors { get; set; }

        [XmlAttribute(AttributeName = "tb")]
        public string TotalBlocks { get; set; }
    }
}
