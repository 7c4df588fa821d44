/*
 * Holds one pass. It derives from TeamModelBase rather than PlayerStatisticsBase, so quarterback
 * and receiver are separate attributes instead of name, and gain is a string rather than an
 * integer.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class PassStatistics : TeamModelBase
    {
        [XmlAttribute(AttributeName = "qb")]
        public string Quarterback { get; set; }
        [XmlAttribute(AttributeName = "result")]
        public PassResult PassResult { get; set; }
        [XmlAttribute(AttributeName = "rcv")]
        public string Receiver { get; set; }
        [XmlAttribute(AttributeName = "gain")]
        public string YardsGained { get; set; }
    }
}
