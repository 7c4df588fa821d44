/*
 * Forms the root of the play-by-play section: quarters are written as repeated qtr elements, then
 * a downtogo element. Format has no DefaultValue, so format="summary" is always written unless it
 * is changed.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Team;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
    public class PlaysElement
    {
        [XmlElement(ElementName = "qtr")]
        public QuarterElement[] Quarters { get; set; }
        [XmlElement(ElementName = "downtogo")]
        public DownToGoElement DownToGoElement { get; set; }
        [XmlAttribute(AttributeName = "format")]
        public string Format { get; set; } = "summary";
    }
}
