/*
 * Turns a prematch basketball fixture DTO into a MatchInformation model. The venue, competition,
 * league, both teams and the match are translated first. Player, team competition and team
 * conference statistics are then attached to the objects already built, by comparing translated
 * ids. The assignment steps change Team and player objects in place, so they must run after the
 * object initializer. Statistics whose id matches neither team, or no rostered player, are dropped
 * without error.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.Prematch.Translators;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using FixtureDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball.FixtureDto;
using PlayerStatisticsDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball.PlayerStatisticsDto;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class MatchInformationTranslator
{
    /// <summary>
    /// Competitors at index 0 and 1 become TeamOne and TeamTwo. Every later statistics match
    /// depends on the ids these two teams carry.
    /// </summary>
    public static MatchInformation TranslateMatchInformation(this FixtureDto fixture)
    {
        var matchInfo = new MatchInformation
        {
            Venue = fixture.Venue.Translate(),
            Competition = fixture.Competition.Translate(),
            League = fixture.League.Translate(),
            TeamOne = fixture.Competitors.TranslateTeam(index: 0),
            TeamTwo = fixture.Competitors.TranslateTeam(index: 1),
            Match = fixture.Match.Translate()
        };
        
        // The three statistics arrays are walked directly with foreach, so each must be non-null;
        // an empty array just leaves the matching statistics unset.
        AssignPlayersCompetitionStatistics(matchInfo.TeamOne, matchInfo.TeamTwo, fixture.PlayersCompetitionStatistics);
        AssignTeamsCompetitionStatistics(matchInfo.TeamOne, matchInfo.TeamTwo, fixture.TeamsCompetitionStatistics);
        AssignTeamsConferenceStatistics(matchInfo.TeamOne, matchInfo.TeamTwo, fixture.TeamsConferenceStatistics);

        return matchInfo;
    }

    /// <summary>
    /// A null venue gives an empty Venue object rather than null. A missing Country leaves Country,
    /// CountryCode and CountryCodeIoc null while the other fields are still copied.
    /// </summary>
    public static Venue Translate(this VenueDto? venue) =>
        venue is null
            ? new Venue()
            : new Venue
            {
                Id = IdTranslator.Translate(venue.Id),
                VenueName = venue.Name,
                VenueNickname = venue.Nickname,
                VenueCode = venue.VenueCode,
                VenueNameInternational = venue.InternationalName,
                VenueNicknameInternational = venue.InternationalNickname,
                VenueCodeInternational = venue.InternationalVenueCode,
                Country = venue.Country?.Name,
                City = venue.City,
                Suburb = venue.Suburb,
                Latitude = venue.Latitude,
                Longitude = venue.Longitude,
                SurfaceName = venue.SurfaceName,
                SeatingCapacity = venue.SeatingCapacity,
                Timezone = venue.Timezone,
                LocationName = venue.LocationName,
                CountryCode = venue.Country?.Code,
                CountryCodeIoc = venue.Country?.InternationalOlympicCommitteeCode
            };

    /// <summary>
    /// With a null match, every field comes out null except Id. Id falls back to a new Id() when
    /// the match has no Id or the translator returns null.
    /// </summary>
    private static Match Translate(this MatchDto? match)
    {
        var result = new Match
        {
            Id = (match?.Id is { } id ? IdTranslator.Translate(id) : null) ?? new Id(),
            MatchName = match?.Name,
            MatchTime = match?.StartTime,
            MatchTimeUtc = match?.StartTimeUtc.ChangeKindToUtc(),
            GameNumber = match?.GameNumber,
            MatchType = Shared.TranslateMatchType(match?.Type),
            PhaseName = match?.PhaseName,
            PoolNumber = match?.PoolNumber,
            RoundNumber = match?.RoundNumber,
            RoundDescription = match?.RoundDescription,
            TwitterHashTag = match?.TwitterHashTag,
            IsConferenceGame = match?.IsConferenceGame,
            AtNeutralVenue = match?.IsAtNeutralVenue,
            CourtType = null
        };

        return result;
    }

    /// <summary>
    /// SpecifyKind changes only the Kind flag. A value of 18:00 with Kind Unspecified stays 18:00
    /// and is then marked Utc, without any offset being applied.
    /// </summary>
    private static DateTime? ChangeKindToUtc(this DateTime? dateTime) =>
        dateTime is null ? null : DateTime.SpecifyKind(dateTime.Value, kind: DateTimeKind.Utc);

    /// <summary>
    /// TeamOne is tested first, so a statistic whose id equals both team ids goes only to TeamOne.
    /// When several entries carry the same team id, the last one wins, because each assignment
    /// overwrites the previous one.
    /// </summary>
    private static void AssignTeamsCompetitionStatistics(Team? teamOne, Team? teamTwo, TeamStatisticsDto[] teamsCompetitionStatistics)
    {
        foreach (var stat in teamsCompetitionStatistics)
        {
            var id = IdTranslator.Translate(stat.TeamId);
            if (id == teamOne?.Details.Id)
            {
                teamOne.CompetitionStatistics = CompetitionStatisticsTranslator.Translate(stat);
            }
            else if (id == teamTwo?.Details.Id)
            {
                teamTwo.CompetitionStatistics = CompetitionStatisticsTranslator.Translate(stat);
            }
        }
    }

    /// <summary>
    /// Same matching as the competition pass, but the result is written to ConferenceStatistics. It
    /// uses the same CompetitionStatisticsTranslator.
    /// </summary>
    private static void AssignTeamsConferenceStatistics(Team? teamOne, Team? teamTwo, TeamStatisticsDto[] teamsConferenceStatistics)
    {
        foreach (var stat in teamsConferenceStatistics)
        {
            var id = IdTranslator.Translate(stat.TeamId);
            if (id == teamOne?.Details.Id)
            {
                teamOne.ConferenceStatistics = CompetitionStatisticsTranslator.Translate(stat);
            }
            else if (id == teamTwo?.Details.Id)
            {
                teamTwo.ConferenceStatistics = CompetitionStatisticsTranslator.Translate(stat);
            }
        }
    }

    /// <summary>
    /// A null team or a null Players list adds nothing to the combined roster. With no rostered
    /// players, every statistic is ignored.
    /// </summary>
    private static void AssignPlayersCompetitionStatistics(Team? teamOne, Team? teamTwo, PlayerStatisticsDto[] fixturePlayersCompetitionStatistics)
    {
        var allPlayers = (teamOne?.Players ?? []).Concat(teamTwo?.Players ?? []).ToArray();
        foreach (var stat in fixturePlayersCompetitionStatistics)
        {
            // PlayerId is translated again inside the lambda for each player compared. The first
            // match wins, so a player present on both rosters is updated only through the TeamOne
            // entry.
            var player = allPlayers.FirstOrDefault(x => x.Id == IdTranslator.Translate(stat.PlayerId));
            if (player is not null)
            {
                // Each missing value becomes 0. A missing nested group, such as FoulsStatistics,
                // sets all of its fields to 0, so absent data cannot be told apart from a real
                // zero. A later entry for the same player replaces this Statistics object.
                player.Statistics = new Statistics
                {
                    Assists = stat.Assists ?? 0,
                    Steals = stat.Steals ?? 0,
                    Turnovers = stat.Turnovers ?? 0,
                    Points = stat.Points ?? 0,
                    Efficiency = stat.Efficiency ?? 0,
                    PlusMinusPoints = stat.PlusMinusPoints ?? 0,
                    Games = stat.Games ?? 0,
                    Minutes = stat.Minutes ?? 0,
                    Blocks = stat.BlocksStatistics?.Blocks ?? 0,
                    BlocksReceived = stat.BlocksStatistics?.BlocksReceived ?? 0,
                    FieldGoalsMade = stat.FieldGoalsStatistics?.FieldGoalsMade ?? 0,
                    FieldGoalsAttempted = stat.FieldGoalsStatistics?.FieldGoalsAttempted ?? 0,
                    FieldGoalsPercentage = stat.FieldGoalsStatistics?.FieldGoalsPercentage ?? 0,
                    FoulsTotal = stat.FoulsStatistics?.FoulsTotal ?? 0,
                    FoulsPersonal = stat.FoulsStatistics?.FoulsPersonal ?? 0,
                    FoulsOffensive = stat.FoulsStatistics?.FoulsOffensive ?? 0,
                    FoulsOn = stat.FoulsStatistics?.FoulsOn ?? 0,
                    FreeThrowsMade = stat.FreeThrowsStatistics?.FreeThrowsMade ?? 0,
                    FreeThrowsAttempted = stat.FreeThrowsStatistics?.FreeThrowsAttempted ?? 0,
                    FreeThrowsPercentage = stat.FreeThrowsStatistics?.FreeThrowsPercentage ?? 0,
                    ReboundsTotal = stat.ReboundsStatistics?.ReboundsTotal ?? 0,
                    ReboundsOffensive = stat.ReboundsStatistics?.ReboundsOffensive ?? 0,
                    ReboundsDefensive = stat.ReboundsStatistics?.ReboundsDefensive ?? 0,
                    TwoPointersMade = stat.TwoPointersStatistics?.TwoPointersMade ?? 0,
                    TwoPointersAttempted = stat.TwoPointersStatistics?.TwoPointersAttempted ?? 0,
                    TwoPointersPercentage = stat.TwoPointersStatistics?.TwoPointersPercentage ?? 0,
                    ThreePointersMade = stat.ThreePointersStatistics?.ThreePointersMade ?? 0,
                    ThreePointersAttempted = stat.ThreePointersStatistics?.ThreePointersAttempted ?? 0,
                    ThreePointersPercentage = stat.ThreePointersStatistics?.ThreePointersPercentage ?? 0
                };
            }
        }
    }
}
