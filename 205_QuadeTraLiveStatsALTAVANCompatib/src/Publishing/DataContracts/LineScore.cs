/*
 * Defines a line score in XML: an overall score and a line attribute, with one lineprd child per
 * period.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public class LineScore
    {
        [XmlElement("lineprd")]
        public LinePeriodScore[] LinePeriodScore { get; set; }

        [XmlAttribute(AttributeName = "line")]
        public string Line { get; set; }

        [XmlAttribute(AttributeName = "score")]
        public int Score { get; set; }
    }
}
