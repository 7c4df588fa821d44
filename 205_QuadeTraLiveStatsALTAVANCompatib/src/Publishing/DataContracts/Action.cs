/*
 * Lists the action codes written to XML, where each XmlEnum attribute sets the uppercase text that
 * XmlSerializer emits for a member instead of its name, such as SUB for Sub.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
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
