/*
 * Penalty outcomes as XML text, accepted, declined or offset; any other text fails XmlSerializer
 * deserialization.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
	public enum PenaltyResult
    {
        [XmlEnum("ACCEPT")]
        Accepted,

        [XmlEnum("DECLINE")]
        Declined,

        [XmlEnum("OFFSET")]
        Offset
	}
}
