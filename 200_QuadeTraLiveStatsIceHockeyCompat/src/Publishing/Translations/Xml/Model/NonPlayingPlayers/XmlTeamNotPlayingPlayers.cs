/*
 * Groups one team's dnp entries. XmlElement on the array writes them as repeated dnp children with
 * no wrapper element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.NonPlayingPlayers
{
    public class XmlTeamNotPlayingPlayers
    {
        [XmlAttribute(AttributeName = "id")]
        public string TeamId { get; set; }

        [XmlElement(ElementName = "dnp")]
        public XmlNotPlayingPlayer[] Players { get; set; }
    }
}
