/*
 * Describes one star of the game, written as a star element inside XmlGame's stars list. ShirtId
 * is an int, so uni is always written, 0 included.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Star
    {
        [XmlAttribute(AttributeName = "vh")]
        public HomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public int ShirtId { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string FullName { get; set; }
    }
}
