/*
 * Holds one player's goalkeeping line, written as the goalie element of Player.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class PlayerGoalieStats
    {
        [XmlAttribute(AttributeName = "minutes")]
        public string Minutes { get; set; }

        [XmlAttribute(AttributeName = "saves")]
        public int Saves { get; set; }

        [XmlAttribute(AttributeName = "savebyprd")]
        public string SavesByPeriod { get; set; }

        [XmlAttribute(AttributeName = "sf")]
        public int ShotsFaced { get; set; }

        /// <summary>
        /// 1 when no goals were allowed, else 0, unless a translator sets it from the team's goals
        /// against.
        /// </summary>
        [XmlAttribute(AttributeName = "shutout")]
        public int Shutout
        {
            // The backing field wins once set, even to 0. Otherwise GoalsAllowed decides:
            // GoalsAllowed 2 gives 0, and GoalsAllowed 0 gives 1.
            get => shutout ?? (GoalsAllowed != 0 ? 0 : 1);
            // Reading XML calls this setter, so a shutout attribute that is read back keeps its
            // value instead of being recomputed.
            set => shutout = value;
        }

        /// <summary>
        /// Null means never set. Nothing resets it, so after one assignment GoalsAllowed no longer
        /// affects Shutout.
        /// </summary>
        private int? shutout;

        /// <summary>
        /// The shutout shared by the keepers when more than one kept goal.
        /// </summary>
        [XmlAttribute(AttributeName = "cbo")]
        public int CombinedShutout { get; set; }

        [XmlAttribute(AttributeName = "ga")]
        public int GoalsAllowed { get; set; }

        [XmlAttribute(AttributeName = "gs")]
        public int GamesStarted { get; set; }

        [XmlAttribute(AttributeName = "gp")]
        public int GamesPlayedAsGoalie { get; set; }

        [XmlAttribute(AttributeName = "win")]
        public string Win { get; set; }

        [XmlAttribute(AttributeName = "loss")]
        public string Loss { get; set; }

        [XmlAttribute(AttributeName = "tie")]
        public string Tie { get; set; }

        /// <summary>
        /// Written as repeated savesbyprd children, separate from the SavesByPeriod string
        /// attribute.
        /// </summary>
        [XmlElement(ElementName = "savesbyprd")]
        public SavesByPeriod[] SavesByPeriods { get; set; }
    }
}
