/*
 * Gathers everything the scoresheet shows for one team: name and id, roster, coaches, score,
 * timeouts, team fouls and head-coach challenges.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.HeadCoachChallenges;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Points;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.TeamFouls;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Timeouts;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;

public sealed class Team
{
    public required string Name { get; init; }

    public required TeamIdDto TeamId { get; init; }

    public int EmptyPlayerRows { get; set; }

    /// <summary>
    /// Score and TimeoutsInfo are created with the team and can't be replaced, only filled in. The
    /// roster, team fouls, challenges and both coaches must be supplied when the team is created; a
    /// coach with no data is still present, and Coach.Exists tells whether it counts.
    /// </summary>
    public Score Score { get; } = new();

    public TimeoutsInfo TimeoutsInfo { get; } = new();

    public required Player[] Players { get; init; }

    public required TeamFoulsInfo TeamFoulsInfo { get; init; }

    public required HeadCoachChallengesInfo HeadCoachChallengesInfo { get; init; }

    public required Coach HeadCoach { get; init; }

    public required Coach AssistantCoach { get; init; }
}
