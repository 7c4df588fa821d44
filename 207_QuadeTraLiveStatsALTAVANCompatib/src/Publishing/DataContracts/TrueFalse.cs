/*
 * Writes a boolean as F or T in XML; False, at 0, is the default.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public enum TrueFalse
    {
        [XmlEnum("F")]
        False,

        [XmlEnum("T")]
        True
    }
}
