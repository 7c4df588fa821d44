/*
 * Holds team-level goalkeeping totals, reached through Totals.Goalie and written as a goalie
 * element under totals. It has the same kinds of fields as PlayerGoalieStats but no computed
 * shutout.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class GoalieSummary
    {
        [XmlAttribute(AttributeName = "gp")]
        public int GamesPlayerAsGoalie { get; set; }

        [XmlAttribute(AttributeName = "gs")]
        public int GamesStartedAsGoalie { get; set; }

        [XmlAttribute(AttributeName = "minutes")]
        public string MinutesAtGoalie { get; set; }

        [XmlAttribute(AttributeName = "ga")]
        public int GoalsAllowed { get; set; }

        [XmlAttribute(AttributeName = "saves")]
        public int Saves { get; set; }

        /// <summary>
        /// SavesByPeriod holds the per-period saves as one string, while SavesByPeriods at the end
        /// writes them again as separate savesbyprd child elements. The two are set independently,
        /// and nothing here keeps them in step.
        /// </summary>
        [XmlAttribute(AttributeName = "savebyprd")]
        public string SavesByPeriod { get; set; }

        [XmlAttribute(AttributeName = "sf")]
        public int ShotsFaced { get; set; }

        [XmlAttribute(AttributeName = "shutout")]
        public int Shootouts { get; set; }

        [XmlAttribute(AttributeName = "cbo")]
        public int CombinedShutouts { get; set; }

        /// <summary>
        /// Win, Loss and Tie are strings, so each is written only when it is not null.
        /// </summary>
        [XmlAttribute(AttributeName = "win")]
        public string Win { get; set; }

        [XmlAttribute(AttributeName = "loss")]
        public string Loss { get; set; }

        [XmlAttribute(AttributeName = "tie")]
        public string Tie { get; set; }

        [XmlElement(ElementName = "savesbyprd")]
        public SavesByPeriod[] SavesByPeriods { get; set; }
    }
}
