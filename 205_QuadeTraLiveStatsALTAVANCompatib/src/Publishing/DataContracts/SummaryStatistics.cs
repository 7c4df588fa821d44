/*
 * Maps a summary element: one team's counts for a period, covering shots, blocks, steals, assists,
 * rebounds, fouls and turnovers, keyed by vh. With no Specified flags every attribute is written,
 * zeros included. The element carries no points, minutes or percentages.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class SummaryStatistics : IIdentifiableByHomeVisitor
	{
		/// <summary>
		/// vh identifies the team; Play and SpecialStatistics share this property through
		/// IIdentifiableByHomeVisitor.
		/// </summary>
		[XmlAttribute(AttributeName = "vh")]
		public HomeVisitor TeamIndicator { get; set; }
		[XmlAttribute(AttributeName = "fgm")]
		public int FieldGoalMade { get; set; }
		[XmlAttribute(AttributeName = "fga")]
		public int FieldGoalAttempted { get; set; }
		[XmlAttribute(AttributeName = "fgm3")]
		public int ThreePointersMade { get; set; }
		[XmlAttribute(AttributeName = "fga3")]
		public int ThreePointersAttempted { get; set; }
		[XmlAttribute(AttributeName = "ftm")]
		public int FreeThrowsMade { get; set; }
		[XmlAttribute(AttributeName = "fta")]
		public int FreeThrowsAttempted { get; set; }
		[XmlAttribute(AttributeName = "blk")]
		public int BlockedShots { get; set; }
		[XmlAttribute(AttributeName = "stl")]
		public int Steals { get; set; }
		[XmlAttribute(AttributeName = "ast")]
		public int Assists { get; set; }
		[XmlAttribute(AttributeName = "oreb")]
		public int OffensiveRebounds { get; set; }
		[XmlAttribute(AttributeName = "dreb")]
		public int DefensiveRebounds { get; set; }
		[XmlAttribute(AttributeName = "treb")]
		public int TotalRebounds { get; set; }
		[XmlAttribute(AttributeName = "pf")]
		public int PersonalFouls { get; set; }
		[XmlAttribute(AttributeName = "tf")]
		public int TechnicalFouls { get; set; }
		[XmlAttribute(AttributeName = "to")]
		public int Turnovers { get; set; }
	}
}
