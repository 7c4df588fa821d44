/*
 * Tallies penalties as integer attributes of a penalty element: the total count and minutes, then
 * one count for each kind, from minor and major through ten-minute misconduct, game misconduct and
 * disqualification.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics
{
    public class XmlPenaltiesSummary
    {
        [XmlAttribute(AttributeName = "count")]
        public int PenaltiesCount { get; set; }

        /// <summary>
        /// Minutes is a whole number here, unlike the text minutes value of the goalie summary.
        /// </summary>
        [XmlAttribute(AttributeName = "minutes")]
        public int Minutes { get; set; }

        [XmlAttribute(AttributeName = "minor")]
        public int MinorPenaltiesCount { get; set; }

        [XmlAttribute(AttributeName = "major")]
        public int MajorPenaltiesCount { get; set; }

        [XmlAttribute(AttributeName = "misc10")]
        public int MisconductPenaltiesCount { get; set; }

        [XmlAttribute(AttributeName = "miscgame")]
        public int GameMisconductPenaltiesCount { get; set; }

        [XmlAttribute(AttributeName = "disq")]
        public int DisqualificationPenaltiesCount { get; set; }
    }
}
