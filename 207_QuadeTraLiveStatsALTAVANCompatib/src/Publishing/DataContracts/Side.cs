/*
 * Writes a court side as left or right in XML, with Unspecified first as the default.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public enum Side
    {
        [XmlEnum("")]
        Unspecified,

        [XmlEnum("left")]
        Left,

        [XmlEnum("right")]
        Right
    }
}
