/*
 * Defines a team's score for one period, written as the prd and score attributes of a lineprd
 * element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public class LinePeriodScore
    {
        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }
        [XmlAttribute(AttributeName = "score")]
        public int Score { get; set; }
    }
}
