/*
 * XML enum writing home teams as H and away teams as V.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common
{
    public enum XmlHomeAway
    {
        [XmlEnum("H")]
        Home,

        [XmlEnum("V")]
        Away
    }
}
