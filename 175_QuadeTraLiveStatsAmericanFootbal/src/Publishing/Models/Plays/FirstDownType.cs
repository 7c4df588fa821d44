/*
 * First down categories that XmlSerializer writes as one-letter codes, except None.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
	public enum FirstDownType
	{
        [XmlEnum("")]
		None,

        [XmlEnum("R")]
		Rushing,

        [XmlEnum("P")]
		Passing,

        [XmlEnum("E")]
		Penalty,

        [XmlEnum("O")]
		Other
	}
}
