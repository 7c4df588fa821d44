/*
 * Lists the action detail codes written to XML, where each XmlEnum attribute sets the emitted
 * text. Several codes, such as 3PTR, 20SEC and 30SEC, start with a digit, which a C# member name
 * cannot do, so they exist only as XmlEnum text.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public enum ActionType
    {
        [XmlEnum("3PTR")]
        ThreePoints,

        [XmlEnum("JUMPER")]
        Jumper,

        [XmlEnum("FT")]
        FreeThrow,

        [XmlEnum("DUNK")]
        Dunk,

        [XmlEnum("LAYUP")]
        Layup,

        [XmlEnum("TIPIN")]
        TipIn,

        [XmlEnum("DEF")]
        Defensive,

        [XmlEnum("OFF")]
        Offensive,

        [XmlEnum("DEADB")]
        DeadBall,

        [XmlEnum("MEDIA")]
        Media,

        [XmlEnum("TEAM")]
        Team,

        [XmlEnum("20SEC")]
        TwentySeconds,

        [XmlEnum("30SEC")]
        ThirtySeconds,

        [XmlEnum("IN")]
        In,

        [XmlEnum("OUT")]
        Out,

        [XmlEnum("TECH")]
        Technical
    }
}
