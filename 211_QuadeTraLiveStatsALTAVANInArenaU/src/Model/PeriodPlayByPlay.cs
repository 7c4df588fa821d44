/*
 * Holds one period of play-by-play, written as a period element inside PlayByPlay.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class PeriodPlayByPlay
    {
        [XmlAttribute(AttributeName = "number")]
        public string PeriodNumber { get; set; }

        /// <summary>
        /// The serializer picks the element name, play or currentscore, from each item's runtime
        /// type and keeps array order, so the two kinds can interleave.
        /// </summary>
        [XmlElement(ElementName = "play", Type = typeof(Play))]
        [XmlElement(ElementName = "currentscore", Type = typeof(CurrentPlayScore))]
        public PlayBase[] Plays { get; set; }
    }
}
