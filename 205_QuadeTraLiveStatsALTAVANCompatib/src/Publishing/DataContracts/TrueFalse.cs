/*
 * Writes a flag as XML F or T; the default value is False.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public enum TrueFalse
    {
        [XmlEnum("F")]
        False,

        [XmlEnum("T")]
        True
    }
}
