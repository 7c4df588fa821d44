/*
 * Writes a player's class as a two-letter XML code, and Undefined as an empty string.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public enum PlayerClass
    {
        [XmlEnum("")]
        Undefined,

        [XmlEnum("FR")]
        FreshMan,

        [XmlEnum("SO")]
        Sophomore,

        [XmlEnum("JR")]
        Junior,

        [XmlEnum("SR")]
        Senior,
    }
}
