/*
 * Holds a point-after attempt. Its type attribute is a PatType held in PlayType, qb holds a passer
 * name separate from the inherited name, and result and score are always written.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class PointAfterTouchdownStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "type")]
        public PatType PlayType { get; set; }
        [XmlAttribute(AttributeName = "qb")]
        public string Quarterback { get; set; }
        [XmlAttribute(AttributeName = "result")]
        public Result Result { get; set; }
        [XmlAttribute(AttributeName = "score")]
        public YesNo Score { get; set; }
    }
}
