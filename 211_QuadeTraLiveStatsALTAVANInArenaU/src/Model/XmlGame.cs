/*
 * Holds the root sogame document for one game that an XmlSerializer writes or reads. It carries
 * venue, stars, status, teams, goal and card lists, goalie changes, shootouts and plays, plus the
 * source, version and generated attributes. HomeTeam and AwayTeam are lookups over Teams that are
 * left out of the XML.
 */
using System.Linq;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    [XmlRoot(ElementName = "sogame")]
    public class XmlGame
    {
        [XmlElement(ElementName = "venue")]
        public Venue Venue { get; set; }

        [XmlArray(ElementName = "stars")]
        [XmlArrayItem("star")]
        public Star[] Stars { get; set; }

        [XmlElement(ElementName = "status")]
        public Status Status { get; set; }

        [XmlElement(ElementName = "team")]
        public Team[] Teams { get; set; }

        [XmlArray(ElementName = "scores")]
        [XmlArrayItem("score")]
        public Score[] Scores { get; set; }

        /// <summary>
        /// Cards are written as pen items inside a penalties wrapper, so the element names differ
        /// from the type name.
        /// </summary>
        [XmlArray(ElementName = "penalties")]
        [XmlArrayItem("pen")]
        public Card[] Cards { get; set; }

        [XmlArray(ElementName = "goaliechanges")]
        [XmlArrayItem("goaliechange")]
        public GoalieChange[] GoalieChanges { get; set; }

        [XmlArray(ElementName = "shootouts")]
        [XmlArrayItem("shootout")]
        public PenaltyShootout[] PenaltyShootouts { get; set; }

        [XmlElement(ElementName = "plays")]
        public PlayByPlay PlayByPlay { get; set; }

        [XmlAttribute(AttributeName = "source")]
        public string Source { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "generated")]
        public string Generated { get; set; }

        /// <summary>
        /// FirstOrDefault gives null when no team has that side, and the first match when two do. A
        /// null Teams array throws ArgumentNullException.
        /// </summary>
        [XmlIgnore]
        public Team HomeTeam => Teams.FirstOrDefault(t => t.HomeAway == HomeAway.Home);

        [XmlIgnore]
        public Team AwayTeam => Teams.FirstOrDefault(t => t.HomeAway == HomeAway.Away);
    }
}
