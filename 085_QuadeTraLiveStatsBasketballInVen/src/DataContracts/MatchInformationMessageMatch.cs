/*
 * Describes the match itself: scheduled time and time zone, name and number, phase, pool, round,
 * type, hashtag, ids and whether it is a conference game. Strings start empty. Update refreshes
 * time, time zone, external id, conference flag and, when it parses, the match number from game
 * details. Clone is shallow, which is enough because every field is a value type, a nullable or an
 * immutable string.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[KnownType(typeof(MatchType))]
public class MatchInformationMessageMatch
{
	/// <summary>
	/// The time is written through DateTimeConverter, whose format is set in that converter.
	/// </summary>
	[DataMember(Name = "matchTime")]
	[JsonConverter(typeof(DateTimeConverter))]
	public DateTime? MatchTime { get; set; }

	/// <summary>
	/// With EmitDefaultValue false, a serializer that honours it leaves out a null time zone.
	/// </summary>
	[DataMember(Name = "matchTimeZone", EmitDefaultValue = false)]
	public TimeSpan? MatchTimeZone { get; set; }

	[DataMember(Name = "matchName")]
	public string MatchName { get; set; }

	/// <summary>
	/// Left out when null, which holds for a new object and for one whose game number never parsed.
	/// </summary>
	[DataMember(Name = "matchNumber", EmitDefaultValue = false)]
	public int? MatchNumber { get; set; }

	[DataMember(Name = "phaseName")]
	public string PhaseName { get; set; }

	[DataMember(Name = "poolNumber")]
	public int PoolNumber { get; set; }

	[DataMember(Name = "roundDescription")]
	public string RoundDescription { get; set; }

	[DataMember(Name = "roundNumber")]
	public string RoundNumber { get; set; }

	[DataMember(Name = "matchType")]
	public MatchType MatchType { get; set; }

	[DataMember(Name = "twitterHashtag")]
	public string TwitterHashTag { get; set; }

	[DataMember(Name = "matchId")]
	public int MatchId { get; set; }

	[DataMember(Name = "externalId")]
	public string ExternalId { get; set; }

	/// <summary>
	/// The default for a plain bool is false, so a serializer that honours EmitDefaultValue writes
	/// this key only for conference games.
	/// </summary>
	[DataMember(Name = "inConference", EmitDefaultValue = false)]
	[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
	public bool InConference { get; set; }

	public MatchInformationMessageMatch()
	{
		MatchName = "";
		PhaseName = "";
		RoundDescription = "";
		RoundNumber = "";
		TwitterHashTag = "";
		ExternalId = "";
	}

	public MatchInformationMessageMatch Clone()
	{
		return (MatchInformationMessageMatch)MemberwiseClone();
	}

	/// <summary>
	/// gameDetails and its Id must not be null, since both are read without checks.
	/// </summary>
	public void Update(GeneralGameInfoDtoV2 gameDetails)
	{
		MatchTime = gameDetails.ScheduledOn;
		MatchTimeZone = gameDetails.TimeZone;
		ExternalId = gameDetails.Id.StatsEngineExternalId;
		// A missing conference flag counts as false.
		InConference = gameDetails.IsConferenceGame ?? false;
		// A game number of "12" sets MatchNumber to 12; "12a", an empty string or null fails to
		// parse and leaves the earlier value, null on a new object.
		if (int.TryParse(gameDetails.GameNumber, out int matchNumber))
		{
			MatchNumber = matchNumber;
		}
	}
}
