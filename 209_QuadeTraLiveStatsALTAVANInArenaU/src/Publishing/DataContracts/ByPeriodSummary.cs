/*
 * One period's XML entry: the period number as the prd attribute, followed by repeated summary and
 * special elements with no wrapper element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing.DataContracts
{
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
