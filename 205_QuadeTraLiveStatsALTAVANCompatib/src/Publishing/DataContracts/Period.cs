/*
 * Maps a period element of the play-by-play XML: repeated special, summary, play and comment child
 * elements, one clock element, and the number and time attributes. XmlSerializer writes each array
 * entry as its own element, with no wrapper.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Period
	{
		[XmlElement(ElementName = "special")]
		public SpecialStatistics[] SpecialStatistics { get; set; }
		[XmlElement(ElementName = "summary")]
		public SummaryStatistics[] SummaryStatistics { get; set; }
		[XmlElement(ElementName = "play")]
		public Play[] Play { get; set; }
		[XmlElement(ElementName = "comment")]
		public Comment[] Comment { get; set; }
		[XmlElement(ElementName = "clock")]
		public Clock Clock { get; set; }
		[XmlAttribute(AttributeName = "number")]
		public int PeriodNumber { get; set; }
		[XmlAttribute(AttributeName = "time")]
		public string Time { get; set; }
	}
}
