/*
 * Carries dig and reception counts as strings; ReceptionPercentage is kept out of the XML by
 * XmlIgnore, yet the serial scoreboard builder still reads it.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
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
