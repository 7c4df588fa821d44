/*
 * One game's row inside BreakDown, keyed by the Game attribute and using the same attribute names
 * as the aggregate row, so game rows and totals read alike. Every value is an int, so
 * XmlSerializer always writes it, and an unset count appears as 0 rather than being left out.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public class BreakDownByGame
    {
        [XmlAttribute(AttributeName = "game")]
        public int Game { get; set; }

        [XmlAttribute(AttributeName = "pts")]
        public int Points { get; set; }

        [XmlAttribute(AttributeName = "kill")]
        public int Kills { get; set; }

        [XmlAttribute(AttributeName = "ace")]
        public int Ace { get; set; }

        [XmlAttribute(AttributeName = "block")]
        public int Block { get; set; }

        [XmlAttribute(AttributeName = "eatk")]
        public int AttackErrors { get; set; }

        [XmlAttribute(AttributeName = "esvc")]
        public int ServiceErrors { get; set; }

        [XmlAttribute(AttributeName = "ebhe")]
        public int BallHandlingErrors { get; set; }
    }
}
