/*
 * Names one star selection by side, jersey number and full name, all written as attributes of a
 * single element with no nested content.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Stars
{
    public class XmlStar
    {
        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string JerseyNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string FullName { get; set; }
    }
}
