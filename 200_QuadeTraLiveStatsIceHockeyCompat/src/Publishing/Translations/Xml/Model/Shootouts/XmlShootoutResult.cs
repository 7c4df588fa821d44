/*
 * Shootout attempt outcome, written as MADE or MISSED in XML.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Shootouts
{
    public enum XmlShootoutResult
    {
        [XmlEnum("MADE")]
        Made,

        [XmlEnum("MISSED")]
        Missed
    }
}
