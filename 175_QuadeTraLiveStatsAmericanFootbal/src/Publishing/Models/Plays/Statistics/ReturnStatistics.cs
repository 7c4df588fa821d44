/*
 * Holds a player's return yardage; PlayElement reuses it for kick, punt and fumble returns.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class ReturnStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "gain")]
        public int YardsReturned { get; set; }
    }
}
