/*
 * Field goal outcomes with the same members as FieldGoalResultShort, except that Blocked writes as
 * BLOCKED, not BLKD.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
	public enum FieldGoalResult
	{
        [XmlEnum("GOOD")]
		Good,

        [XmlEnum("MISSED")]
		Missed,

        [XmlEnum("BLOCKED")]
		Blocked,

        [XmlEnum("RETURNED")]
		Returned
	}
}
