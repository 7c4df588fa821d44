/*
 * Holds scoring and shot counts, while shots on goal per period sit in an int array that is
 * written as one comma-separated shotline attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics
{
    public class XmlShotsSummary
    {
        [XmlAttribute(AttributeName = "g")]
        public int Goals { get; set; }

        [XmlAttribute(AttributeName = "a")]
        public int Assists { get; set; }

        [XmlAttribute(AttributeName = "pts")]
        public int Points { get; set; }

        /// <summary>
        /// For example, {10, 8, 11} becomes "10,8,11". ShotsOnGoalByPeriod must be set before
        /// serializing, because string.Join throws on a null array.
        /// </summary>
        [XmlAttribute(AttributeName = "shotline")]
        public string ShotsOnGoalByPeriodString
        {
            get => string.Join(",", ShotsOnGoalByPeriod);
            set => throw new System.InvalidOperationException();
        }

        [XmlIgnore]
        public int[] ShotsOnGoalByPeriod { get; set; }

        [XmlAttribute(AttributeName = "sh")]
        public int ShotsOnGoal { get; set; }

        [XmlAttribute(AttributeName = "ps")]
        public int PenaltyShotGoals { get; set; }

        [XmlAttribute(AttributeName = "psatt")]
        public int PenaltyShotsAttempts { get; set; }
    }
}
