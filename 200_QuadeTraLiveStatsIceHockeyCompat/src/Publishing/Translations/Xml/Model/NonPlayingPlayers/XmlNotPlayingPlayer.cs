/*
 * A single dnp entry holding a jersey number and a name as the uni and name attributes; a null
 * value omits its attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.NonPlayingPlayers
{
    public class XmlNotPlayingPlayer
    {
        [XmlAttribute(AttributeName = "uni")]
        public string JerseyNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string GoalieFullName { get; set; }
    }
}
