/*
 * Converts scheduled match DTOs, with their competitors, into ScheduleMatch models, turning status
 * and completion-status strings into enums. The outer sequence is deferred through yield, but each
 * match's competitor list is built eagerly with ToArray when that match is produced. Venue fields
 * are left null, and unrecognised status strings become null rather than raising errors.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class ScheduledMatchesTranslator
{
    public static IEnumerable<ScheduleMatch> Translate(this IEnumerable<ScheduledMatchDto> scheduledMatches)
    {
        foreach (var scheduledMatch in scheduledMatches)
        {
            // MatchTimeUtc is copied unchanged, so its DateTimeKind is whatever the DTO carries.
            // VenueId and VenueName are always null.
            yield return new ScheduleMatch
            {
                Id = IdTranslator.Translate(scheduledMatch.Id),
                MatchNumber = scheduledMatch.Number,
                MatchName = scheduledMatch.Name,
                MatchTime = scheduledMatch.StartTime,
                MatchTimeUtc = scheduledMatch.StartTimeUtc,
                PhaseName = scheduledMatch.PhaseName,
                PoolNumber = scheduledMatch.PoolNumber,
                RoundDescription = scheduledMatch.RoundDescription,
                RoundNumber = scheduledMatch.RoundNumber,
                MatchType = Shared.TranslateMatchType(scheduledMatch.Type),
                MatchStatus = TranslateMatchStatus(scheduledMatch.Status),
                TwitterHashtag = scheduledMatch.TwitterHashtag,
                IsAtNeutralVenue = scheduledMatch.IsAtNeutralVenue,
                IsConferenceGame = scheduledMatch.IsConferenceGame,
                CourtType = scheduledMatch.CourtType,
                Competitors = scheduledMatch.Competitors.Translate().ToArray(),
                VenueId = null,
                VenueName = null
            };
        }
    }

    /// <summary>
    /// Input is upper-cased first, so "in_progress" and "IN_PROGRESS" both give InProgress. Null,
    /// or any unlisted value, gives null.
    /// </summary>
    private static MatchStatus? TranslateMatchStatus(string? matchType) =>
        matchType?.ToUpperInvariant() switch
        {
            "DRAFT"       => MatchStatus.Draft,
            "BYE"         => MatchStatus.Bye,
            "SCHEDULED"   => MatchStatus.Scheduled,
            "IN_PROGRESS" => MatchStatus.InProgress,
            "FINISHED"    => MatchStatus.Finished,
            "COMPLETE"    => MatchStatus.Complete,
            "DELAYED"     => MatchStatus.Delayed,
            "POSTPONED"   => MatchStatus.Postponed,
            "CANCELLED"   => MatchStatus.Cancelled,
            "ABANDONED"   => MatchStatus.Abandoned,
            _             => null
        };

    /// <summary>
    /// Competitors are yielded lazily in input order, one ScheduleMatchCompetitor per DTO. Nickname
    /// fields are always null.
    /// </summary>
    private static IEnumerable<ScheduleMatchCompetitor> Translate(this IEnumerable<ScheduledMatchCompetitorDto> competitors)
    {
        foreach (var competitor in competitors)
        {
            yield return new ScheduleMatchCompetitor
            {
                Id = IdTranslator.Translate(competitor.TeamId),
                HomeCompetitorId = IdTranslator.Translate(competitor.HomeCompetitorId),
                TeamName = competitor.TeamName,
                ShortTeamName = competitor.ShortTeamName,
                TeamCode = competitor.ShortTeamCode,
                TeamNickname = null,
                TeamNameInternational = competitor.InternationalTeamName,
                TeamShortNameInternational = competitor.InternationalShortTeamName,
                TeamCodeInternational = competitor.InternationalShortTeamCode,
                TeamNicknameInternational = null,
                ScoreString = competitor.ScoreString,
                ScoreSecondaryString = competitor.ScoreSecondaryString,
                CompletionStatus = TranslateCompletionStatus(competitor.CompletionStatus),
                ResultPlacing = competitor.ResultPlacing,
                IsDrawn = competitor.IsDrawn,
                IsHomeCompetitor = competitor.HomeCompetitorId == competitor.TeamId
            };
        }
    }

    /// <summary>
    /// Matching is case-insensitive through ToUpperInvariant. "ForfeitAgainst" becomes
    /// "FORFEITAGAINST" and matches, but "FORFEIT_AGAINST" with an underscore does not and yields
    /// null.
    /// </summary>
    private static CompletionStatus? TranslateCompletionStatus(string? completionStatus) =>
        completionStatus?.ToUpperInvariant() switch
        {
            "NOT_COMPLETE" => CompletionStatus.NotComplete,
            "COMPLETE"     => CompletionStatus.Complete,
            "FORFEIT"      => CompletionStatus.Forfeit,
            "FORFEITAGAINST" => CompletionStatus.ForfeitAgainst,
            _              => null
        };
}
