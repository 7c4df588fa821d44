/*
 * Describes one player row of a team, written as a player element under Team. Its summary child
 * elements are left out when null.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Player
    {
        [XmlAttribute(AttributeName = "uni")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// PlayerCode mirrors ShirtNumber, so code and uni always match. The empty setter keeps it
        /// serializable and drops any value read back.
        /// </summary>
        [XmlAttribute(AttributeName = "code")]
        public string PlayerCode { get => ShirtNumber; set { } }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "checkname")]
        public string CheckName { get; set; }

        [XmlAttribute(AttributeName = "gp")]
        public int GamesPlayed { get; set; }

        [XmlAttribute(AttributeName = "gs")]
        public int GamesStarted { get; set; }

        [XmlAttribute(AttributeName = "pos")]
        public PlayingPosition Position { get; set; }

        [XmlElement(ElementName = "shots")]
        public ShotsSummary ShotsSummary { get; set; }

        [XmlElement(ElementName = "goaltype")]
        public GoalsSummary GoalsSummary { get; set; }

        [XmlElement(ElementName = "penalty")]
        public PenaltiesSummary PenaltiesSummary { get; set; }

        [XmlElement(ElementName = "misc")]
        public Misc Misc { get; set; }

        /// <summary>
        /// GoalieStats uses PlayerGoalieStats, whose shutout attribute is derived from GoalsAllowed
        /// when it has not been set.
        /// </summary>
        [XmlElement(ElementName = "goalie")]
        public PlayerGoalieStats GoalieStats { get; set; }
    }
}
