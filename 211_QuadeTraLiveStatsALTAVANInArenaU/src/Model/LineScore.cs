/*
 * Holds a team's line score, written as the linescore element of Team, with one lineprd child for
 * each entry in PeriodStatistics.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class LineScore
    {
        [XmlAttribute(AttributeName = "periods")]
        public int PeriodsCount { get; set; }

        /// <summary>
        /// Line and ShotLine are strings carried as given. Score and Shots are separate ints and
        /// are not computed from them or from PeriodStatistics.
        /// </summary>
        [XmlAttribute(AttributeName = "line")]
        public string Line { get; set; }

        [XmlAttribute(AttributeName = "score")]
        public int Score { get; set; }

        [XmlAttribute(AttributeName = "shotline")]
        public string ShotLine { get; set; }

        [XmlAttribute(AttributeName = "shots")]
        public int Shots { get; set; }

        [XmlElement(ElementName = "lineprd")]
        public PeriodStatistics[] PeriodStatistics { get; set; }
    }
}
