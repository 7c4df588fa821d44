/*
 * Describes one goal, written as a score element inside XmlGame's scores list. Every property is
 * an attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Score
    {
        /// <summary>
        /// SequentialGoalNumber, Period and ScorerSeasonGoalsCount are ints and are always written,
        /// 0 included.
        /// </summary>
        [XmlAttribute(AttributeName = "number")]
        public int SequentialGoalNumber { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public HomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string ScoringTeamId { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int Period { get; set; }

        [XmlAttribute(AttributeName = "time")]
        public string Time { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string ScorerShirtNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string ScorerFullName { get; set; }

        [XmlAttribute(AttributeName = "checkname")]
        public string CheckName { get; set; }

        [XmlAttribute(AttributeName = "seasong")]
        public int ScorerSeasonGoalsCount { get; set; }

        /// <summary>
        /// Assists are held as full names rather than shirt numbers. A null assist leaves its
        /// attribute out, so an unassisted goal simply has no assist1 or assist2.
        /// </summary>
        [XmlAttribute(AttributeName = "assist1")]
        public string FirstAssistFullName { get; set; }

        [XmlAttribute(AttributeName = "assist2")]
        public string SecondAssistFullName { get; set; }

        [XmlAttribute(AttributeName = "desc")]
        public string Description { get; set; }
    }
}
