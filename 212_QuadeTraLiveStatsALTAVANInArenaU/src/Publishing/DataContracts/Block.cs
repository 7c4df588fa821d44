/*
 * XML contract for block totals: solo, assisted, errors and total as string attributes, so the
 * total can carry a fractional value as text.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing.DataContracts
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
