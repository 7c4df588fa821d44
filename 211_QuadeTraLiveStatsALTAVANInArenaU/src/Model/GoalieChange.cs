/*
 * Describes one goalkeeper change, which XmlGame writes as a goaliechange element inside
 * goaliechanges. Every property is an attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class GoalieChange
    {
        [XmlAttribute(AttributeName = "vh")]
        public HomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamId { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int Period { get; set; }

        /// <summary>
        /// Period is an int and is always written. Time, ShirtNumber and FullName are strings and
        /// are left out when null.
        /// </summary>
        [XmlAttribute(AttributeName = "time")]
        public string Time { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string ShirtNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string FullName { get; set; }
    }
}
