/*
 * A linegame element giving one game number and its points as integer attributes.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class LineGame
    {
        [XmlAttribute(AttributeName = "game")]
        public int Game { get; set; }

        [XmlAttribute(AttributeName = "points")]
        public int Points { get; set; }
    }
}
