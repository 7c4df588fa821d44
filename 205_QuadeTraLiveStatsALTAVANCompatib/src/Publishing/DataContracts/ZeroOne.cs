/*
 * Writes a flag as XML 0 or 1; the default is Zero.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public enum ZeroOne
    {
        [XmlEnum("0")]
        Zero,

        [XmlEnum("1")]
        One
    }
}
