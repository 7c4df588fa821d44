/*
 * Team side codes in XML: H for Home, V for Away.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Model
{
    public enum HomeAway
    {
        [XmlEnum("H")]
        Home,
        [XmlEnum("V")]
        Away
    }
}
