/*
 * Core match fields: local and UTC start times, naming, phase, pool and round data, match type and
 * identifiers.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class Match
	{
		/// <summary>
		/// The two times go through different converters, DateTimeConverter here and
		/// UtcDateTimeConverter below, so each is parsed by its own rules.
		/// </summary>
		[DataMember(Name = "matchTime")]
		[JsonConverter(typeof(DateTimeConverter))]
		public DateTime MatchTime { get; set; }

		[JsonConverter(typeof(UtcDateTimeConverter))]
		[DataMember(Name = "matchTimeUTC")]
		public DateTime MatchTimeUtc { get; set; }

		[DataMember(Name = "matchName")]
		public string MatchName { get; set; }

		[DataMember(Name = "matchNumber")]
		public int? MatchNumber { get; set; }

		[DataMember(Name = "phaseName")]
		public string PhaseName { get; set; }

		[DataMember(Name = "poolNumber")]
		public int? PoolNumber { get; set; }

		[DataMember(Name = "roundDescription")]
		public string RoundDescription { get; set; }

		/// <summary>
		/// Kept as a string, unlike the nullable int MatchNumber and PoolNumber, so any text value
		/// for the round is kept.
		/// </summary>
		[DataMember(Name = "roundNumber")]
		public string RoundNumber { get; set; }

		[DataMember(Name = "matchType")]
		public MatchType? MatchType { get; set; }

		[DataMember(Name = "twitterHashtag")]
		public string TwitterHashtag { get; set; }

		[DataMember(Name = "matchId")]
		public int MatchId { get; set; }

		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }
	}
}
