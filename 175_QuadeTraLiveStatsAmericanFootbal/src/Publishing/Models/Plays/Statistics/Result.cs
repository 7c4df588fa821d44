/*
 * Statistic result codes; GOOD, MISSED and BLOCKED are shared with FieldGoalResult, while FUMBLED
 * and INT are added here.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
	public enum Result
    {
        [XmlEnum("GOOD")]
        Good,

        [XmlEnum("MISSED")]
        Missed,

        [XmlEnum("BLOCKED")]
        Blocked,

        [XmlEnum("FUMBLED")]
        Fumbled,

        [XmlEnum("INT")]
        Intercepted
	}
}
