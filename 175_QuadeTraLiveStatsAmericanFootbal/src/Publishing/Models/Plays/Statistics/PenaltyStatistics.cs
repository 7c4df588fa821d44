/*
 * Holds a penalty against a player. code and type are free strings, result is an enum, at gives
 * the enforcement spot as a string, and yards is an integer that is always written, even when
 * zero.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class PenaltyStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "code")]
        public string PenaltyCode { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string PenaltyType { get; set; }
        [XmlAttribute(AttributeName = "result")]
        public PenaltyResult PenaltyResult { get; set; }
        [XmlAttribute(AttributeName = "at")]
        public string EnforcementYardline { get; set; }
        [XmlAttribute(AttributeName = "yards")]
        public int PenaltyYards { get; set; }
    }
}
