/*
 * Search filter for fixtures that adds optional id lists, a UTC start-date window and paging to
 * the required sport and application ids inherited from the base record. The nullable context lets
 * each id array and date bound be null.
 */
#nullable enable
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;

[DataContract]
public sealed record FixturesSearchRequest : FixturesSearchRequestBase
{
	[DataMember(Name = "competitionIds")]
	[JsonPropertyName("competitionIds")]
	public long[]? CompetitionIds { get; init; }

	[DataMember(Name = "fixtureIds")]
	[JsonPropertyName("fixtureIds")]
	public long[]? FixtureIds { get; init; }

	[DataMember(Name = "competitorIds")]
	[JsonPropertyName("competitorIds")]
	public long[]? CompetitorIds { get; init; }

	[DataMember(Name = "startDateFromUtc")]
	[JsonPropertyName("startDateFromUtc")]
	public System.DateTime? StartDateFromUtc { get; init; }

	[DataMember(Name = "startDateToUtc")]
	[JsonPropertyName("startDateToUtc")]
	public System.DateTime? StartDateToUtc { get; init; }

	[DataMember(Name = "page")]
	[JsonPropertyName("page")]
	public int Page { get; init; }

	[DataMember(Name = "pageSize")]
	[JsonPropertyName("pageSize")]
	public int PageSize { get; init; }

	/// <summary>
	/// Object initializers run after this constructor, so callers can override these defaults; a
	/// request that sets neither property asks for page 1 with 20 items.
	/// </summary>
	public FixturesSearchRequest()
	{
		Page = 1;
		PageSize = 20;
	}
}
