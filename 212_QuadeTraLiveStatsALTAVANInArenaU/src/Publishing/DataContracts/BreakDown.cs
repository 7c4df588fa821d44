/*
 * XML contract for a team's point breakdown. It holds totals of points, kills, aces, blocks, and
 * attack, service and ball-handling errors as short attributes. It also holds one repeated
 * "breakdown" child per game, which carries the same counts with its game number.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing.DataContracts
{
    public class BreakDown
    {

        [XmlElement("breakdown")]
        public BreakDownByGame[] BreakDownByGame { get; set; }

        /// <summary>
        /// Marks which side these totals belong to, written as the "vh" attribute using the XML
        /// form of the HomeVisitor enum.
        /// </summary>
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


    /// <summary>
    /// Per-game row of the same counts, keyed by the game attribute; all values are ints, so an
    /// attribute absent from the XML reads as zero.
    /// </summary>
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
