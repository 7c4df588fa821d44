/*
 * Holds team totals, written as the totals element of Team. It reuses the player summary types but
 * takes GoalieSummary for the goalie element, and any null child element is left out.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Totals
    {
        [XmlElement(ElementName = "shots")]
        public ShotsSummary ShotsSummary { get; set; }

        [XmlElement(ElementName = "goaltype")]
        public GoalsSummary GoalsSummary { get; set; }

        [XmlElement(ElementName = "penalty")]
        public PenaltiesSummary PenaltiesSummary { get; set; }

        [XmlElement(ElementName = "misc")]
        public Misc Misc { get; set; }

        [XmlElement(ElementName = "goalie")]
        public GoalieSummary Goalie { get; set; }
    }
}
