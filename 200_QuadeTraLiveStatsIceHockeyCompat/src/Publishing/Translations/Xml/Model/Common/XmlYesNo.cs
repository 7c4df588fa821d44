/*
 * Yes/no flag that XmlSerializer writes as the letters Y and N.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common
{
    public enum XmlYesNo
    {
        [XmlEnum("N")]
        No,

        [XmlEnum("Y")]
        Yes
    }
}
