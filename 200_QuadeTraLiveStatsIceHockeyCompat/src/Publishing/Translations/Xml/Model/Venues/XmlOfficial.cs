/*
 * XML serialization shape for one game official, with the role in a title attribute and the name
 * in a name attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues
{
    public class XmlOfficial
    {
        [XmlAttribute("title")]
        public XmlOfficialRole Title { get; set; }

        [XmlAttribute("name")]
        public string? Name { get; set; }
    }
}
