/*
 * Describes one team's block, written as a team element of XmlGame. Teams are told apart by
 * HomeAway, which XmlGame.HomeTeam and AwayTeam search on.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Team
    {
        [XmlAttribute(AttributeName = "vh")]
        public HomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "code")]
        public string TeamCode { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamId { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "record")]
        public string Record { get; set; }

        [XmlElement(ElementName = "linescore")]
        public LineScore LineScore { get; set; }

        [XmlElement(ElementName = "totals")]
        public Totals Totals { get; set; }

        /// <summary>
        /// XmlElement on an array writes each Player as its own player element directly under team,
        /// with no wrapper. A null array writes none.
        /// </summary>
        [XmlElement(ElementName = "player")]
        public Player[] Players { get; set; }
    }
}
