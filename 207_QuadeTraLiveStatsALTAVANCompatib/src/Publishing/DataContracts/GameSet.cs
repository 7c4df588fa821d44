/*
 * One game element inside plays, holding that set's special and play entries as repeated children
 * and its number as an attribute.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class GameSet
    {
        [XmlElement(ElementName = "special")]
        public SpecialStatistics[] SpecialStatistics { get; set; }

        [XmlElement(ElementName = "play")]
        public Play[] Play { get; set; }

        [XmlAttribute(AttributeName = "number")]
        public int GameNumber { get; set; }
    }
}
