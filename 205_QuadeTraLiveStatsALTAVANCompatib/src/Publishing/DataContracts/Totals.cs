/*
 * Maps a team's totals element: one stats element, one special element and a statsbyprd element
 * for each period entry.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Totals
	{
		[XmlElement("stats")]
		public Statistics Statistics { get; set; }
		[XmlElement("special")]
		public SpecialStatistics SpecialStatistics { get; set; }
		[XmlElement(ElementName = "statsbyprd")]
		public StatsByPeriod[] StatsByPeriod { get; set; }
	}
}
