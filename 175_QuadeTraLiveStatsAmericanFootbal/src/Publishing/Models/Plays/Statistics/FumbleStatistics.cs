/*
 * Holds a player's fumble: at gives the spot as a string, frvh gives the recovering side as a
 * VisitorHome value, and frname gives the recovering player's name.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class FumbleStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "at")]
        public string FumbledAt { get; set; }
        [XmlAttribute(AttributeName = "frvh")]
        public VisitorHome FumbleRecoveredByTeam { get; set; }
        [XmlAttribute(AttributeName = "frname")]
        public string FumbleRecoveredByPlayerName { get; set; }
    }
}
