/*
 * Team side flag that XmlSerializer writes as V or H.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models
{
    public enum VisitorHome
    {
        [XmlEnum("V")]
        Visitor,

        [XmlEnum("H")]
        Home
    }
}
