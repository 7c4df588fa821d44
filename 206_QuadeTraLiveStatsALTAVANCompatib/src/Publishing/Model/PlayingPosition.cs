/*
 * Player positions with lowercase XML codes; None, the enum default, is written as an empty
 * string.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Model
{
    public enum PlayingPosition
    {
        [XmlEnum("")]
        None,

        [XmlEnum("fwd")]
        Fwd,

        [XmlEnum("mid")]
        Mid,

        [XmlEnum("def")]
        Def,

        [XmlEnum("gk")]
        Gk
    }
}
