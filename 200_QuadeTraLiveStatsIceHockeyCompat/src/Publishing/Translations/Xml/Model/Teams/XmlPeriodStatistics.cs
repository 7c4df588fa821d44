/*
 * Gives one period's team numbers as attributes of a lineprd element keyed by prd: goals, shots,
 * saves, power-play goals and attempts, faceoffs won, penalties and penalty minutes.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams
{
    public class XmlPeriodStatistics
    {
        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }

        [XmlAttribute(AttributeName = "score")]
        public int Score { get; set; }

        [XmlAttribute(AttributeName = "shots")]
        public int Shots { get; set; }

        [XmlAttribute(AttributeName = "saves")]
        public int Saves { get; set; }

        [XmlAttribute(AttributeName = "ppg")]
        public int PowerPlayGoals { get; set; }

        [XmlAttribute(AttributeName = "ppatt")]
        public int PowerPlayAttempts { get; set; }

        /// <summary>
        /// Only faceoffs won are kept per period; there is no count of faceoffs lost here.
        /// </summary>
        [XmlAttribute(AttributeName = "fowon")]
        public int FaceOffWon { get; set; }

        [XmlAttribute(AttributeName = "pen")]
        public int Penalties { get; set; }

        [XmlAttribute(AttributeName = "pmin")]
        public int PenaltyMinutes { get; set; }
    }
}
