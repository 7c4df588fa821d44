/*
 * One row of a standings table: team names and codes, competitor id, round, type, pool and phase,
 * then position, played, won, lost, drawn and points.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Standing
    {
		/// <summary>
		/// IsRequired makes Json.NET reject a standing whose teamName key is absent, though an
		/// explicit null is still accepted. Every other field here is optional.
		/// </summary>
		[DataMember(Name = "teamName", IsRequired = true)]
		public string TeamName { get; set; }

		[DataMember(Name = "teamNickname")]
		public string TeamNickname { get; set; }

		[DataMember(Name = "teamCode")]
		public string TeamCode { get; set; }

		[DataMember(Name = "teamNameInternational")]
		public string TeamNameInternational { get; set; }

		[DataMember(Name = "teamNicknameInternational")]
		public string TeamNicknameInternational { get; set; }

		[DataMember(Name = "teamCodeInternational")]
		public string TeamCodeInternational { get; set; }

		[DataMember(Name = "competitorId")]
		public int? CompetitorId { get; set; }

		/// <summary>
		/// A string, matching Match.RoundNumber.
		/// </summary>
		[DataMember(Name = "roundNumber")]
		public string RoundNumber { get; set; }

		[DataMember(Name = "matchType")]
		public MatchType? MatchType { get; set; }

		[DataMember(Name = "poolNumber")]
        public int? PoolNumber { get; set; }

		[DataMember(Name = "phaseName")]
		public string PhaseName { get; set; }

		[DataMember(Name = "position")]
        public int? Position { get; set; }

		[DataMember(Name = "played")]
        public int? Played { get; set; }

		[DataMember(Name = "won")]
        public int? Won { get; set; }

		[DataMember(Name = "lost")]
        public int? Lost { get; set; }

		[DataMember(Name = "drawn")]
        public int? Drawn { get; set; }

		/// <summary>
		/// Points are a double, unlike the integer counts, so fractional point values are kept.
		/// </summary>
		[DataMember(Name = "standingPoints")]
        public double? StandingPoints { get; set; }
	}
}
