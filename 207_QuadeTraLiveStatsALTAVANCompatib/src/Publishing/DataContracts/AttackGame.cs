/*
 * One game's attack row: the counts are ints and serialize as plain integers, while
 * HittingPercentage stays a string and keeps whatever formatting it was given.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public class AttackGame
    {
        [XmlAttribute(AttributeName = "game")]
        public int Game { get; set; }

        [XmlAttribute(AttributeName = "k")]
        public int Kills { get; set; }

        [XmlAttribute(AttributeName = "e")]
        public int Errors { get; set; }

        [XmlAttribute(AttributeName = "ta")]
        public int TotalAttack { get; set; }

        [XmlAttribute(AttributeName = "pct")]
        public string HittingPercentage { get; set; }
    }
}
