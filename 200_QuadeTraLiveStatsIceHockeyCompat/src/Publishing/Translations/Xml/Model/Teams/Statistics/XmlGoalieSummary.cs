/*
 * Holds one goalie's counts as attributes, while per-period saves live in an int array that is
 * flattened into a single comma-separated attribute on output.
 */
using System.Linq;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics
{
    public class XmlGoalieSummary
    {
        [XmlAttribute(AttributeName = "gp")]
        public int GamesPlayedCount { get; set; }

        [XmlAttribute(AttributeName = "gs")]
        public int GamesStartedCount { get; set; }

        /// <summary>
        /// Time played is kept as preformatted text rather than as a number.
        /// </summary>
        [XmlAttribute(AttributeName = "minutes")]
        public string TimePlayed { get; set; }

        [XmlAttribute(AttributeName = "ga")]
        public int AllowedGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "saves")]
        public int SavesCount { get; set; }

        /// <summary>
        /// Joins SaveByPeriod with commas, so {12, 9, 15} gives "12,9,15", and a null array yields
        /// an empty string instead of throwing. The setter throws, so reading XML that carries
        /// savebyprd fails.
        /// </summary>
        [XmlAttribute(AttributeName = "savebyprd")]
        public string SavesCountByPeriod
        {
            get => string.Join(",", SaveByPeriod ?? Enumerable.Empty<int>());
            set => throw new System.InvalidOperationException();
        }

        /// <summary>
        /// Source for the savebyprd attribute; XmlIgnore stops it from also being written on its
        /// own.
        /// </summary>
        [XmlIgnore]
        public int[] SaveByPeriod { get; set; }

        [XmlAttribute(AttributeName = "sho")]
        public int AllowedShootoutGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "ppg")]
        public int AllowedPowerPlayGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "shg")]
        public int AllowedShortHandedGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "eng")]
        public int AllowedEmptyNetGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "pen")]
        public int AllowedPenaltyShotGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "win")]
        public string Win { get; set; }

        [XmlAttribute(AttributeName = "loss")]
        public string Loss { get; set; }

        [XmlAttribute(AttributeName = "tie")]
        public string Draw { get; set; }
    }
}
