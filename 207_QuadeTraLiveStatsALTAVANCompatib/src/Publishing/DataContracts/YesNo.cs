/*
 * Writes a yes-or-no value as N or Y in XML; No is the default.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public enum YesNo
    {
        [XmlEnum("N")]
        No,

        [XmlEnum("Y")]
        Yes
    }
}
