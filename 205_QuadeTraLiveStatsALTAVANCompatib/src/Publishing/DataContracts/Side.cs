/*
 * Writes the shot side as lowercase XML text, with Unspecified written as an empty string.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public enum Side
    {
        /// <summary>
        /// Being compatible.
        /// </summary>
        [XmlEnum("")]
        Unspecified,

        [XmlEnum("left")]
        Left,

        [XmlEnum("right")]
        Right
    }
}
