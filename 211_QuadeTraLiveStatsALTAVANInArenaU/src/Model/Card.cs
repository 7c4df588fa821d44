/*
 * Describes one card entry that XmlGame writes as a pen element inside its penalties list. Every
 * property becomes an attribute of that element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Card
    {
        [XmlAttribute(AttributeName = "number")]
        public int SequentialPenaltyNumber { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public HomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamId { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int Period { get; set; }

        /// <summary>
        /// Time, ShirtNumber, FullName and CheckName are strings, so a null value leaves that
        /// attribute out. The int attributes are always written, 0 included.
        /// </summary>
        [XmlAttribute(AttributeName = "time")]
        public string Time { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public CardType Type { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string ShirtNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string FullName { get; set; }

        [XmlAttribute(AttributeName = "checkname")]
        public string CheckName { get; set; }
    }
}
