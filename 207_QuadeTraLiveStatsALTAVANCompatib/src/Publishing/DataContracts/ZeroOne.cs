/*
 * Writes a flag as the text 0 or 1 in XML; Zero is the default.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public enum ZeroOne
    {
        [XmlEnum("0")]
        Zero,

        [XmlEnum("1")]
        One
    }
}
