/*
 * Play-by-play root with one period element per array entry; the format attribute always
 * serializes as summary.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays
{
    public class XmlPlayByPlay
    {
        [XmlAttribute(AttributeName = "format")]
        public string Format
        {
            get => "summary";
            // The empty setter keeps the property read/write so XmlSerializer emits it, and any
            // incoming value is discarded.
            set {}
        }

        [XmlElement(ElementName = "period")]
        public XmlPeriodPlayByPlay[] PeriodsPlayByPlays { get; set; }
    }
}
