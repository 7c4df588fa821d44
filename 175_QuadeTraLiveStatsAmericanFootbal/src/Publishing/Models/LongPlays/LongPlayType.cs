/*
 * Long play categories written by XmlSerializer as their XmlEnum text, so renaming members leaves
 * the output unchanged.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.LongPlays
{
	public enum LongPlayType
	{
        [XmlEnum("RUSH")]
		Rush,

        [XmlEnum("PASS")]
		Pass,

        [XmlEnum("KO")]
		KickOff,

        [XmlEnum("PUNT")]
		Punt,

        [XmlEnum("INT")]
		Interception
	}
}
