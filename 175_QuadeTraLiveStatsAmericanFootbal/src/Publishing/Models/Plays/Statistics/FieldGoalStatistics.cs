/*
 * Holds one player's field goal attempt. distance, result and score are always written because
 * none has a DefaultValue, unlike the play's own score attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class FieldGoalStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "distance")]
        public int FieldGoalDistance { get; set; }
        [XmlAttribute(AttributeName = "result")]
        public FieldGoalResult FieldGoalResult { get; set; }
        [XmlAttribute(AttributeName = "score")]
        public YesNo Score { get; set; }
    }
}
