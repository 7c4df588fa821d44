/*
 * XML wrapper whose entries are written as repeated byprdsummary elements.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing.DataContracts
{
    public class ByPeriodSummaries
    {
        [XmlElement(ElementName = "byprdsummary")]
        public ByPeriodSummary[] ByPeriodSummary { get; set; }
    }
}
