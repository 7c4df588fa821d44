/*
 * Pass outcome codes; XmlSerializer reads and writes the XmlEnum text, so input text outside these
 * eight values fails to deserialize.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models
{
	public enum PassResult
	{
        [XmlEnum("COMP")]
		Complete,

        [XmlEnum("INC")]
		Incomplete,

        [XmlEnum("GROUND")]
		Ground,

        [XmlEnum("BRUP")]
		BreakUp,

        [XmlEnum("DROP")]
		Drop,

        [XmlEnum("SACK")]
		Sack,

        [XmlEnum("FUMB")]
		Fumble,

        [XmlEnum("INT")]
		Intercept
	}
}
