/*
 * Maps a paged granted-fixtures response into hub Match objects, reading only Items. Null item and
 * competitor lists become empty arrays, and a null home competitor stays null.
 */
using QuadeTra.LiveStats.Hubs.Fixtures.Models;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;
using System.Linq;

namespace QuadeTra.LiveStats.Hubs.Fixtures.Extensions;

public static class FixturesSearchExtensions
{
    public static Match[] ToHubModel(this PagedFixturesSearchResponse<GrantedMatchDto> source)
    {
        return (source.Items ?? []).Select(ToHubModel).ToArray();
    }

    /// <summary>
    /// HomeCompetitor and Competitors are mapped separately, so the home competitor is not taken
    /// from the list.
    /// </summary>
    private static Match ToHubModel(this GrantedMatchDto source)
    {
        return new Match
        {
            Id = source.Id,
            StreamKey = source.StreamKey,
            StartDateUtc = source.StartDateUtc,
            Competition = source.Competition,
            Venue = source.Venue,
            HomeCompetitor = source.HomeCompetitor?.ToHubModel(),
            Competitors = (source.Competitors ?? []).Select(ToHubModel).ToArray()
        };
    }

    private static Competitor ToHubModel(this CompetitorDto source)
    {
        return new Competitor
        {
            Id = source.Id,
            Name = source.Name
        };
    }
}
