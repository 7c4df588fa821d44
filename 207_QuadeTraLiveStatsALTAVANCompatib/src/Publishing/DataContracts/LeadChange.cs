/*
 * Lead change counts for one game, written as the attributes game, ties and leads; ints are always
 * written, so zero appears as 0.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class LeadChange
    {
        [XmlAttribute(AttributeName = "game")]
        public int Game { get; set; }

        [XmlAttribute(AttributeName = "ties")]
        public int Ties { get; set; }

        [XmlAttribute(AttributeName = "leads")]
        public int Leads { get; set; }
    }
}
