/*
 * Groups one period's play entries under a number attribute, with each entry written as its own
 * child element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays
{
    public class XmlPeriodPlayByPlay
    {
        [XmlAttribute(AttributeName = "number")]
        public string PeriodNumber { get; set; }

        /// <summary>
        /// The runtime type of each array item picks its element name, play or currentscore, and
        /// the items keep their array order, so score entries can sit between plays.
        /// </summary>
        [XmlElement(ElementName = "play", Type = typeof(XmlPlay))]
        [XmlElement(ElementName = "currentscore", Type = typeof(XmlCurrentPlayScore))]
        public XmlPlayBase[] Plays { get; set; }
    }
}
