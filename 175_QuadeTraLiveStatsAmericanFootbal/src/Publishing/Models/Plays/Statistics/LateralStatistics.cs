/*
 * Holds a player's lateral. Its context is a LateralContext enum value, not the comma-joined
 * string that PlayElement writes, and it also carries the spot and the integer yards gained.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class LateralStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "context")]
        public LateralContext LateralContext { get; set; }
        [XmlAttribute(AttributeName = "at")]
        public string LateralAt { get; set; }
        [XmlAttribute(AttributeName = "gain")]
        public int YardsGained { get; set; }
    }
}
