/*
 * PatType codes, kick, rush or pass, each written as one letter.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models
{
	public enum PatType
	{
        [XmlEnum("K")]
		Kick,

        [XmlEnum("R")]
		Rush,

        [XmlEnum("P")]
		Pass
	}
}
