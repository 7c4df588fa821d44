/*
 * Holds one punt: gain plus the YesNo flags in20, tb and ob, which are written even when No
 * because they have no DefaultValue, unlike the play's ob. fc is omitted when the fair-catch name
 * is null.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class PuntStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "gain")]
        public int PuntDistance { get; set; }
        [XmlAttribute(AttributeName = "in20")]
        public YesNo InsideTwenty { get; set; }
        [XmlAttribute(AttributeName = "tb")]
        public YesNo Touchback { get; set; }
        [XmlAttribute(AttributeName = "ob")]
        public YesNo OutOfBounds { get; set; }
        [XmlAttribute(AttributeName = "fc")]
        public string FairCatchPlayerName { get; set; }
    }
}
