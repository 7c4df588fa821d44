/*
 * Turnover kinds written as one-letter XML codes; None is the first member and so
 * default(TurnoverType).
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
	public enum TurnoverType
    {
        [XmlEnum("")]
        None,

        [XmlEnum("I")]
        Interception,

        [XmlEnum("F")]
        Fumble
	}
}
