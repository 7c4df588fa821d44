/*
 * Kickoff result codes that XmlSerializer reads and writes through the XmlEnum names.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models
{
	public enum KickoffResult
	{
        [XmlEnum("")]
		Blank,

        [XmlEnum("T")]
		Touchback,

        [XmlEnum("O")]
		OutOfBounds
	}
}
