/*
 * Defines the XML shape for per-period summaries: each period becomes a byprdsummary element, with
 * its number in a prd attribute and repeated summary and special child elements.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public class ByPeriodSummaries
    {
        [XmlElement(ElementName = "byprdsummary")]
        public ByPeriodSummary[] ByPeriodSummary { get; set; }
    }

    public class ByPeriodSummary
    {
        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }

        [XmlElement(ElementName = "summary")]
        public SummaryStatistics[] Summary { get; set; }

        [XmlElement(ElementName = "special")]
        public SpecialStatistics[] Special { get; set; }
    }
}
