/*
 * Holds a player's kickoff: gain and result are always written, while fc, the name of the
 * fair-catch player, is omitted when null.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class KickoffStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "gain")]
        public int KickoffDistance { get; set; }
        [XmlAttribute(AttributeName = "result")]
        public KickoffResult KickoffResult { get; set; }
        [XmlAttribute(AttributeName = "fc")]
        public string FairCatchPlayerName { get; set; }
    }
}
