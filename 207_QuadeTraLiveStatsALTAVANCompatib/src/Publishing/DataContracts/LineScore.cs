/*
 * The linescore element, holding one linegame child per entry, plus a free-form line string and an
 * integer score as attributes.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class LineScore
    {
        [XmlElement("linegame")]
        public LineGame[] LineGame { get; set; }

        [XmlAttribute(AttributeName = "line")]
        public string Line { get; set; }

        [XmlAttribute(AttributeName = "score")]
        public int Score { get; set; }
    }
}
