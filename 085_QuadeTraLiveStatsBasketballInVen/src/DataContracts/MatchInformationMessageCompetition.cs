/*
 * Describes the competition a match belongs to: names and abbreviations, local and international,
 * plus standard, id, external id, gender, year, age group and logo. String fields start empty.
 * Update refreshes only the competition name from game details. Clone copies the logo through
 * Image.Clone, and the rest is copied field by field.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[KnownType(typeof(CompetitionStandard))]
[KnownType(typeof(CompetitionGender))]
[KnownType(typeof(CompetitionAgeGroup))]
public class MatchInformationMessageCompetition
{
	[DataMember(Name = "competitionName")]
	public string CompetitionName { get; set; }

	[DataMember(Name = "competitionAbbrev")]
	public string CompetitionAbbreviation { get; set; }

	[DataMember(Name = "competitionNameInternational")]
	public string CompetitionNameInternational { get; set; }

	[DataMember(Name = "competitionAbbrevInternational")]
	public string CompetitionAbbreviationInternational { get; set; }

	[DataMember(Name = "standard")]
	public CompetitionStandard Standard { get; set; }

	[DataMember(Name = "competitionId")]
	public int CompetitionId { get; set; }

	[DataMember(Name = "externalId")]
	public string ExternalId { get; set; }

	[DataMember(Name = "twitter")]
	public string Twitter { get; set; }

	[DataMember(Name = "gender")]
	public CompetitionGender Gender { get; set; }

	[DataMember(Name = "year")]
	public int Year { get; set; }

	[DataMember(Name = "ageGroup")]
	public CompetitionAgeGroup AgeGroup { get; set; }

	[DataMember(Name = "logo")]
	public Image Logo { get; set; }

	/// <summary>
	/// Logo is not created here, so it is null until set and is omitted from the clone's work.
	/// </summary>
	public MatchInformationMessageCompetition()
	{
		CompetitionName = "";
		CompetitionAbbreviation = "";
		CompetitionNameInternational = "";
		CompetitionAbbreviationInternational = "";
		ExternalId = "";
		Twitter = "";
	}

	public MatchInformationMessageCompetition Clone()
	{
		var clone = (MatchInformationMessageCompetition)MemberwiseClone();

		// The logo is the only reference field that can change, so it is the only one copied
		// separately; the strings are immutable and shared.
		clone.Logo = Logo?.Clone();

		return clone;
	}

	/// <summary>
	/// Only the name is overwritten. Every other field keeps its earlier value, for example a
	/// competition id of 42 stays 42 after any number of updates.
	/// </summary>
	public void Update(GeneralGameInfoDtoV2 gameDetails)
	{
		CompetitionName = gameDetails.CompetitionName;
	}
}
