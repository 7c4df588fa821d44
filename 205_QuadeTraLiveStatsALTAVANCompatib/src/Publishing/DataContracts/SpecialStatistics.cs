/*
 * Holds one team's special scoring figures (points off turnovers, second-chance, paint, fast-break
 * and bench points) and game-flow counts (ties, leads, lead time and largest lead) as integer
 * attributes. vh tells which side the row belongs to. No member has a Specified flag, so every
 * attribute is written, zeros included.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class SpecialStatistics : IIdentifiableByHomeVisitor
	{
		[XmlAttribute(AttributeName = "vh")]
		public HomeVisitor TeamIndicator { get; set; }
		[XmlAttribute(AttributeName = "pts_to")]
		public int PointsOfTurnovers { get; set; }
		[XmlAttribute(AttributeName = "pts_ch2")]
		public int SecondChancePoints { get; set; }
		[XmlAttribute(AttributeName = "pts_paint")]
		public int PointsInThePaint { get; set; }
		[XmlAttribute(AttributeName = "pts_fastb")]
		public int FastBreakPoints { get; set; }
		[XmlAttribute(AttributeName = "pts_bench")]
		public int BenchPoints { get; set; }
		[XmlAttribute(AttributeName = "ties")]
		public int TimesTied { get; set; }
		[XmlAttribute(AttributeName = "leads")]
		public int TimesLead { get; set; }
		/// <summary>
		/// Time of longest lead
		/// </summary>
		[XmlAttribute(AttributeName = "lead_time")]
		public int LeadTime { get; set; }
		[XmlAttribute(AttributeName = "large_lead")]
		public int LargeLead { get; set; }
	}
}
