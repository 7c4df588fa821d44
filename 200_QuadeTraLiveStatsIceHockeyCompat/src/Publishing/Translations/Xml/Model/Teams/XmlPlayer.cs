/*
 * Describes one player through identity attributes plus nested summary elements for shots, goal
 * types, penalties, miscellaneous stats and goaltending, each reused from the shared statistics
 * types.
 */
using System;
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams
{
    public class XmlPlayer
    {
        [XmlAttribute(AttributeName = "uni")]
        public string JerseyNumber { get; set; }

        /// <summary>
        /// Echoes JerseyNumber, so code and uni carry the same text. The throwing setter means code
        /// cannot be read back.
        /// </summary>
        [XmlAttribute(AttributeName = "code")]
        public string PlayerCode
        {
            get => JerseyNumber;
            set => throw new InvalidOperationException();
        }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "checkname")]
        public string CheckName { get; set; }

        [XmlAttribute(AttributeName = "gp")]
        public int GamesPlayed { get; set; }

        [XmlAttribute(AttributeName = "gs")]
        public int GamesStarted { get; set; }

        [XmlElement(ElementName = "shots")]
        public XmlShotsSummary ShotsSummary { get; set; }

        [XmlElement(ElementName = "goaltype")]
        public XmlGoalsSummary GoalsSummary { get; set; }

        [XmlElement(ElementName = "penalty")]
        public XmlPenaltiesSummary PenaltiesSummary { get; set; }

        [XmlElement(ElementName = "misc")]
        public XmlMiscSummary MiscSummary { get; set; }

        /// <summary>
        /// Summaries left null are not written, so a skater can leave out the goalie element.
        /// </summary>
        [XmlElement(ElementName = "goalie")]
        public XmlGoalieSummary GoalieSummary { get; set; }
    }
}
