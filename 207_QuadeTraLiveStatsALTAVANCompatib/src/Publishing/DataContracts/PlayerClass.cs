/*
 * Maps a player's class to the two-letter XML texts FR, SO, JR and SR, with Undefined first as the
 * default.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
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
        Senior
    }
}
