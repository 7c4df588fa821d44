/*
 * Play type codes; XmlSerializer writes the XmlEnum text, never the member name or number, so
 * these characters are the serialized form.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models
{
	public enum PlayType
	{
		[XmlEnum("")]
		None,

		[XmlEnum("R")]
		Rush,

		[XmlEnum("P")]
		Pass,

		[XmlEnum("K")]
		KickOff,

		[XmlEnum("U")]
		Punt,

		[XmlEnum("F")]
		FieldGoalAttempt,

		[XmlEnum("E")]
		Penalty,

		[XmlEnum("X")]
		PointsAfterTouchdown,

		[XmlEnum("#")]
		Complimentary
	}
}
