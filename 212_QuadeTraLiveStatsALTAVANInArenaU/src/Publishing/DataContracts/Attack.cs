/*
 * XML contract for attack totals: kills, errors, attempts and percentage as short attributes, all
 * held as strings so each value travels as text without parsing.
 */
using System.Xml.Serialization;
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing.DataContracts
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
