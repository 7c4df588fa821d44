/*
 * Official role for XML output; None is member 0, the default for an unset role.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues
{
    public enum XmlOfficialRole
    {
        [XmlEnum("")]
        None,

        [XmlEnum("Referee")]
        Referee,

        [XmlEnum("Linesman")]
        Linesman
    }
}
