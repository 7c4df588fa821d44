/*
 * Extension methods that convert team details, staff, officials and players from the Obsoletes
 * types into their Shared.GameSetup counterparts. Each method copies fields one to one into a new
 * object. Each takes the new Id from a delegate the caller supplies, so deciding how an old record
 * maps to an Id stays with the caller. ExtractTeamDetails calls ExtractTeamStaffMember for every
 * staff entry, and no method keeps state between calls.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using Obsoletes = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Obsoletes;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;

public static class GameSetupV1Translator
{
    /// <summary>
    /// extractId runs once for the team, and extractStaffId runs once per staff entry. For example,
    /// a team with three staff members gives one call to extractId and three calls to
    /// extractStaffId. If source.Staff is null, Select throws ArgumentNullException.
    /// </summary>
    public static TeamDetails ExtractTeamDetails(this Obsoletes.TeamDetails source,
        Func<Obsoletes.TeamDetails, Id> extractId, Func<Obsoletes.Staff, Id> extractStaffId)
    {
        // The staff are materialised with ToList, so every extractStaffId call finishes before
        // this method returns and none is deferred.
        return new TeamDetails
        {
            Id = extractId(source),
            Color = source.Color,
            ConferenceLosses = source.ConferenceLosses,
            ConferenceWins = source.ConferenceWins,
            IsExhibitionGame = source.IsExhibitionGame,
            LongCode = source.LongCode,
            Name = source.Name,
            ShortCode = source.ShortCode,
            OverallLosses = source.OverallLosses,
            OverallWins = source.OverallWins,
            ShortName = source.ShortName,
            TeamAdvantage = source.TeamAdvantage,
            CountryCode = source.CountryCode,
            IsTeamAssignedDelaySanction = source.IsTeamAssignedDelaySanction,
            IsTeamAssignedImproperRequestSanction = source.IsTeamAssignedImproperRequestSanction,
            IsTeamAssignedYellowCard = source.IsTeamAssignedYellowCard,
            Staff = source.Staff.Select(x => ExtractTeamStaffMember(x, extractStaffId)).ToList()
        };
    }
    
    /// <summary>
    /// Builds a new Staff whose Id comes from extractId. TeamId and the name and nationality fields
    /// are copied straight from the source.
    /// </summary>
    public static Staff ExtractTeamStaffMember(this Obsoletes.Staff source, Func<Obsoletes.Staff, Id> extractId) => new()
        {
            Id = extractId(source),
            FirstName = source.FirstName,
            LastName = source.LastName,
            NationalityCode = source.NationalityCode,
            TeamId = source.TeamId,
            StaffType = source.StaffType
        };

    /// <summary>
    /// Builds a new Official whose Id comes from extractId. IsSelected and OfficialType are carried
    /// over together with the name and nationality fields.
    /// </summary>
    public static Official ExtractOfficial(this Obsoletes.Official source, Func<Obsoletes.Official, Id> extractId) => new()
        {
            Id = extractId(source),
            FirstName = source.FirstName,
            LastName = source.LastName,
            NationalityCode = source.NationalityCode,
            IsSelected = source.IsSelected,
            OfficialType = source.OfficialType
        };

    /// <summary>
    /// Builds a new Player whose Id comes from extractId. Every other listed field, including
    /// Sanctions, TeamId and the interruption flags, is assigned straight from the source.
    /// </summary>
    public static Player ExtractPlayer(this Obsoletes.Player source, Func<Obsoletes.Player, Id> extractId) => new()
        {
            Id = extractId(source),
            FirstName = source.FirstName,
            LastName = source.LastName,
            Active = source.Active,
            Pno = source.Pno,
            Captain = source.Captain,
            IsIllnessInterruptionUsed = source.IsIllnessInterruptionUsed,
            IsInjured = source.IsInjured,
            IsStarter = source.IsStarter,
            IsToiletInterruptionUsed = source.IsToiletInterruptionUsed,
            NationalityCode = source.NationalityCode,
            PlayingPosition = source.PlayingPosition,
            Sanctions = source.Sanctions,
            TeamId = source.TeamId,
            UniformNumber = source.UniformNumber
        };
}
