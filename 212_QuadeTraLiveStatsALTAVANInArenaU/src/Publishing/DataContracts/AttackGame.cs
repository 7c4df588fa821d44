/*
 * One game's attack row: the game number, kills, errors and attempts are ints, while the hitting
 * percentage stays a string, so its text formatting is kept exactly as given.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing.DataContracts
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
