/*
 * Dig and reception totals as string attributes; the reception percentage is marked XmlIgnore, so
 * it is held in memory but never read from or written to XML.
 */
using System.Xml.Serialization;
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing.DataContracts
{
    public class Defense
    {
        [XmlAttribute(AttributeName = "dig")]
        public string Digs { get; set; }

        [XmlAttribute(AttributeName = "re")]
        public string Errors { get; set; }

        [XmlAttribute(AttributeName = "ta")]
        public string TotalAttempts { get; set; }

        [XmlIgnore]
        public string ReceptionPercentage { get; set; }
    }

}
