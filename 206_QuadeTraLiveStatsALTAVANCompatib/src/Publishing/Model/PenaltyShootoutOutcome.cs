/*
 * Shootout kick results written to XML as the uppercase codes EMPTY, MADE and MISSED.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Model
{
    public enum PenaltyShootoutOutcome
    {
        [XmlEnum("EMPTY")]
        Empty,

        [XmlEnum("MADE")]
        Made,

        [XmlEnum("MISSED")]
        Missed
    }
}
