/*
 * Describes one shootout attempt as attributes of a single element: the shooting side and team
 * code, the shooter's jersey number and name, and two separate values of the same result type,
 * written as result and result2.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Shootouts
{
    public class XmlShootoutShot
    {
        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway TeamAdvantage { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamShortCode { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string JerseyNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string FullName { get; set; }

        [XmlAttribute(AttributeName = "result")]
        public XmlShootoutResult Result { get; set; }

        [XmlAttribute(AttributeName = "result2")]
        public XmlShootoutResult Result2 { get; set; }
    }
}
