/*
 * Writes a team's side as H or V in XML; Home is the default.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public enum HomeVisitor
    {
        [XmlEnum("H")]
        Home,
        [XmlEnum("V")]
        Visitor
    }
}
