/*
 * The plays element: a format attribute and one game child per GameSet entry, each holding that
 * set's plays.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Plays
    {
        [XmlAttribute(AttributeName = "format")]
        public string Format { get; set; }

        [XmlElement(ElementName = "game")]
        public GameSet[] GameSet { get; set; }
    }
}
