/*
 * Carries aggregate competition statistics exactly as the payload sends them; nothing here
 * derives, totals or validates any field, so a missing key leaves its zero default.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class CompetitionStatistics
	{
		[DataMember(Name = "sAssists")]
		public int SAssists { get; set; }

		[DataMember(Name = "sBlocks")]
		public int SBlocks { get; set; }

		[DataMember(Name = "sBlocksReceived")]
		public int SBlocksReceived { get; set; }

		/// <summary>
		/// Total, offensive and defensive rebounds are separate keys that are not checked against
		/// each other, so a total of 10 next to 4 offensive and 5 defensive is kept as sent.
		/// </summary>
		[DataMember(Name = "sReboundsTotal")]
		public int SReboundsTotal { get; set; }

		[DataMember(Name = "sReboundsOffensive")]
		public int SReboundsOffensive { get; set; }

		[DataMember(Name = "sReboundsDefensive")]
		public int SReboundsDefensive { get; set; }

		[DataMember(Name = "sFoulsTotal")]
		public int SFoulsTotal { get; set; }

		[DataMember(Name = "sFoulsPersonal")]
		public int SFoulsPersonal { get; set; }

		[DataMember(Name = "sFoulsOffensive")]
		public int SFoulsOffensive { get; set; }

		[DataMember(Name = "sFoulsOn")]
		public int SFoulsOn { get; set; }

		[DataMember(Name = "sGames")]
		public int SGames { get; set; }

		[DataMember(Name = "sSteals")]
		public int SSteals { get; set; }

		[DataMember(Name = "sTurnovers")]
		public int STurnovers { get; set; }

		[DataMember(Name = "sTwoPointersMade")]
		public int STwoPointersMade { get; set; }

		[DataMember(Name = "sTwoPointersAttempted")]
		public int STwoPointersAttempted { get; set; }

		[DataMember(Name = "sThreePointersMade")]
		public int SThreePointersMade { get; set; }

		[DataMember(Name = "sThreePointersAttempted")]
		public int SThreePointersAttempted { get; set; }

		[DataMember(Name = "sPoints")]
		public int SPoints { get; set; }

		/// <summary>
		/// Decimal rather than int, so fractional minutes survive, unlike the counting fields
		/// around it.
		/// </summary>
		[DataMember(Name = "sMinutes")]
		public decimal SMinutes { get; set; }

		[DataMember(Name = "sFreeThrowsMade")]
		public int SFreeThrowsMade { get; set; }

		[DataMember(Name = "sFreeThrowsAttempted")]
		public int SFreeThrowsAttempted { get; set; }

		[DataMember(Name = "sFieldGoalsAttempted")]
		public int SFieldGoalsAttempted { get; set; }

		[DataMember(Name = "sFieldGoalsMade")]
		public int SFieldGoalsMade { get; set; }

		/// <summary>
		/// Decimal, so a fractional efficiency value is kept rather than truncated.
		/// </summary>
		[DataMember(Name = "sEfficiency")]
		public decimal SEfficiency { get; set; }

		/// <summary>
		/// Plain int, so a negative plus-minus is carried as is.
		/// </summary>
		[DataMember(Name = "sPlusMinusPoints")]
		public int SPlusMinusPoints { get; set; }

		/// <summary>
		/// The percentages are read, not computed: 5 made of 10 attempted does not set this field
		/// by itself, and the code implies no scale for the value.
		/// </summary>
		[DataMember(Name = "sFieldGoalsPercentage")]
		public decimal SFieldGoalsPercentage { get; set; }

		[DataMember(Name = "sFreeThrowsPercentage")]
		public decimal SFreeThrowsPercentage { get; set; }

		[DataMember(Name = "sThreePointersPercentage")]
		public decimal SThreePointersPercentage { get; set; }

		[DataMember(Name = "sTwoPointersPercentage")]
		public decimal STwoPointersPercentage { get; set; }
	}
}
