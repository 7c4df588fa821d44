/*
 * Field goal outcomes as XML text; Blocked writes as BLKD, unlike FieldGoalResult.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.FieldGoals
{
	public enum FieldGoalResultShort
	{
        [XmlEnum("GOOD")]
		Good,

        [XmlEnum("MISSED")]
		Missed,

        [XmlEnum("BLKD")]
		Blocked,

        [XmlEnum("RETURNED")]
		Returned
	}
}
