/*
 * XML serialization shape for a venue note, written as a text attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues
{
    public class XmlNote
    {
        [XmlAttribute("text")]
        public string? Text { get; set; }
    }
}
