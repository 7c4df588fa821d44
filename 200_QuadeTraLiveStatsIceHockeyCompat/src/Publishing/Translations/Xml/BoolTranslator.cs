/*
 * Turns a boolean into the XML Yes/No value: true gives Yes and false gives No.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class BoolTranslator
    {
        public static XmlYesNo ToYesNo(bool boolean) => boolean ? XmlYesNo.Yes : XmlYesNo.No;
    }
}
