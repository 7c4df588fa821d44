/*
 * Describes the league of a match: names and abbreviations, local and international, id, external
 * id, country codes, country, region and logo. MatchInformationMessage.Update never touches it, so
 * its values stay as set elsewhere.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[KnownType(typeof(LeagueGeographicRegion))]
public class MatchInformationMessageLeague
{
	[DataMember(Name = "leagueName")]
	public string LeagueName { get; set; }

	[DataMember(Name = "leagueAbbrev")]
	public string LeagueAbbreviation { get; set; }

	[DataMember(Name = "leagueNameInternational")]
	public string LeagueNameInternational { get; set; }

	[DataMember(Name = "leagueAbbrevInternational")]
	public string LeagueAbbreviationInternational { get; set; }

	[DataMember(Name = "leagueId")]
	public int LeagueId { get; set; }

	[DataMember(Name = "externalId")]
	public string ExternalId { get; set; }

	[DataMember(Name = "countryCode")]
	public string CountryCode { get; set; }

	[DataMember(Name = "countryCodeIOC")]
	public string CountryCodeIoc { get; set; }

	[DataMember(Name = "country")]
	public string Country { get; set; }

	[DataMember(Name = "geographicRegion")]
	public LeagueGeographicRegion GeographicRegion { get; set; }

	[DataMember(Name = "logo")]
	public Image Logo { get; set; }

	/// <summary>
	/// All string fields start empty; Logo and GeographicRegion keep their defaults, so Logo is
	/// null until set.
	/// </summary>
	public MatchInformationMessageLeague()
	{
		LeagueName = "";
		LeagueAbbreviation = "";
		LeagueNameInternational = "";
		LeagueAbbreviationInternational = "";
		ExternalId = "";
		CountryCode = "";
		CountryCodeIoc = "";
		Country = "";
	}

	public MatchInformationMessageLeague Clone()
	{
		var clone = (MatchInformationMessageLeague)MemberwiseClone();

		// Only the logo is copied separately; the other fields are value types or immutable
		// strings.
		clone.Logo = Logo?.Clone();

		return clone;
	}
}
