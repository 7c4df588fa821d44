/*
 * Gathers team-wide statistics under the same shots, goaltype, penalty, misc and goalie element
 * names that a player uses, and adds a powerplay element that only the totals carry.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams
{
    public class XmlTotals
    {
        /// <summary>
        /// Because this reuses XmlShotsSummary, its per-period shot array must be set here too.
        /// </summary>
        [XmlElement(ElementName = "shots")]
        public XmlShotsSummary ShotsSummary { get; set; }

        [XmlElement(ElementName = "goaltype")]
        public XmlGoalsSummary GoalsSummary { get; set; }

        [XmlElement(ElementName = "penalty")]
        public XmlPenaltiesSummary PenaltiesSummary { get; set; }

        [XmlElement(ElementName = "misc")]
        public XmlMiscSummary MiscSummary { get; set; }

        [XmlElement(ElementName = "goalie")]
        public XmlGoalieSummary GoalieSummary { get; set; }

        [XmlElement(ElementName = "powerplay")]
        public XmlPowerPlaySummary PowerPlaySummary { get; set; }
    }
}
