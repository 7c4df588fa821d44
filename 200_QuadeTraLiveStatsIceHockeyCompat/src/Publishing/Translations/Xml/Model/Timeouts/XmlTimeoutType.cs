/*
 * Timeout kind written as TEAM or MEDIA; Team is the default value 0.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Timeouts
{
    public enum XmlTimeoutType
    {
        [XmlEnum("TEAM")]
        Team,

        [XmlEnum("MEDIA")]
        Media
    }
}
