/*
 * Flag written to XML as N or Y; No is the default value.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Model
{
    public enum YesNo
    {
        [XmlEnum("N")]
        No,
        [XmlEnum("Y")]
        Yes
    }
}
