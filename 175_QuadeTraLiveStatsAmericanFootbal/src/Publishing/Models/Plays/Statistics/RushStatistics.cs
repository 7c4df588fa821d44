/*
 * Holds one rusher's gain on a play, which is written as gain even when zero.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class RushStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "gain")]
        public int YardsGained { get; set; }
    }
}
