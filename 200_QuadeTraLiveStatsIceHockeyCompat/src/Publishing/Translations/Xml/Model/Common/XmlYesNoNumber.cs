/*
 * Yes/no flag serialized as the digits 1 and 0 instead of letters.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common
{
    public enum XmlYesNoNumber
    {
        [XmlEnum("0")]
        No,

        [XmlEnum("1")]
        Yes
    }
}
