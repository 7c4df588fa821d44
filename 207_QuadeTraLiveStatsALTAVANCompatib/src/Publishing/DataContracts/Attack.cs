/*
 * Carries attack counts as string XML attributes, so each value is written exactly as received,
 * with no numeric parsing or formatting on serialization.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public class Attack
    {
        [XmlAttribute(AttributeName = "k")]
        public string Kills { get; set; }

        [XmlAttribute(AttributeName = "e")]
        public string Errors { get; set; }

        [XmlAttribute(AttributeName = "ta")]
        public string TotalAttempts { get; set; }

        [XmlAttribute(AttributeName = "pct")]
        public string AttackPercentage { get; set; }
    }
}
