/*
 * Holds point-breakdown counts for the side given by TeamIndicator: aggregate int attributes plus
 * one breakdown child per game, written inline with no wrapper element. Each per-game row uses the
 * same attribute names as this aggregate, so game rows and totals share one attribute set. Being
 * ints, the counts are always written, as 0 when unset.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public class BreakDown
    {
        [XmlElement("breakdown")]
        public BreakDownByGame[] BreakDownByGame
        {
            get; set;
        }

        [XmlAttribute(AttributeName = "vh")]
        public HomeVisitor TeamIndicator { get; set; }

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
