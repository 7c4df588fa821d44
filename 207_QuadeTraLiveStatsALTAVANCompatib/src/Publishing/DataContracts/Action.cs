/*
 * Maps action names to the uppercase texts the XmlSerializer writes for them. No numbers are
 * given, so members count from 0 in declaration order and Assist is the default.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public enum Action
    {
        [XmlEnum("ASSIST")]
        Assist,

        [XmlEnum("BLOCK")]
        Block,

        [XmlEnum("FOUL")]
        Foul,

        [XmlEnum("GOOD")]
        Good,

        [XmlEnum("MISS")]
        Miss,

        [XmlEnum("REBOUND")]
        Rebound,

        [XmlEnum("STEAL")]
        Steal,

        [XmlEnum("TIMEOUT")]
        Timeout,

        [XmlEnum("TURNOVER")]
        Turnover,

        [XmlEnum("SUB")]
        Sub
    }
}
