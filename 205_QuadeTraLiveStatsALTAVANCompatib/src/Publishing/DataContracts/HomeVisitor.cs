/*
 * Writes each team side as a one-letter XML code, H or V.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public enum HomeVisitor
    {
        [XmlEnum("H")]
        Home,

        [XmlEnum("V")]
        Visitor
    }
}
