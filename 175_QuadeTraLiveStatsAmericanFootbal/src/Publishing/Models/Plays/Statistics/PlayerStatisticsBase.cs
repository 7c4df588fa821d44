/*
 * Adds the player name attribute to TeamModelBase; every statistics class here except
 * PassStatistics derives from it.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class PlayerStatisticsBase : TeamModelBase
    {
        [XmlAttribute(AttributeName = "name")]
        public string PlayerName { get; set; }
    }
}
