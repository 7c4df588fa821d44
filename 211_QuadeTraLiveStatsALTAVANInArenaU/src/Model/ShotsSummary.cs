/*
 * Holds shot and scoring counts, written as a shots element by both Player and Totals.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class ShotsSummary
    {
        [XmlAttribute(AttributeName = "g")]
        public int Goals { get; set; }

        [XmlAttribute(AttributeName = "a")]
        public int Assists { get; set; }

        /// <summary>
        /// Points is computed: 3 goals and 1 assist give 3 * 2 + 1 = 7. The empty setter keeps it
        /// serializable and drops any value read back.
        /// </summary>
        [XmlAttribute(AttributeName = "pts")]
        public int Points { get => Goals * 2 + Assists; set { } }

        [XmlAttribute(AttributeName = "sh")]
        public int TotalShots { get; set; }

        [XmlAttribute(AttributeName = "ps")]
        public int PenaltyShotGoals { get; set; }

        [XmlAttribute(AttributeName = "psatt")]
        public int PenaltyShotsAttempted { get; set; }

        [XmlAttribute(AttributeName = "sog")]
        public int ShotsOnGoal { get; set; }
    }
}
