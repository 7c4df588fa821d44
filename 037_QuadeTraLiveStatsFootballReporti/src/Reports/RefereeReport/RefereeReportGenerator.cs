/*
 * Builds the model for the referee report of one fixture. It collects half scores, rosters,
 * bookings, shots, substitutions and phase actions from the calculators, then records
 * substitutions on the roster players. Private helpers turn goals into entries with a running
 * score, map substitutions to report models and derive kick-off, final whistle and half-time
 * length from phase actions. The base class renders the model with the shared main template.
 */
using System.Runtime.CompilerServices;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.Shared;
using RazorLight;
using Player = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Player;
using Team = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Team;
using Substitution = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Substitution;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;
using ReportModel = QuadeTra.LiveStats.Football.ReportingService.Reports.Models;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.RefereeReport;

public sealed class RefereeReportGenerator : ReportGeneratorBase
{
    /// <summary>
    /// Identical to the statistics report's template key; both reports share one template.
    /// </summary>
    private const string RefereeReportTemplateName = "Reports.MainReportTemplate.cshtml";

    public OfficialType[] AvailableOfficials { get; init; } = [];

    public RefereeReportGenerator(
        ReportDataAggregator reportDataAggregator,
        GameSetupAggregator gameSetupAggregator,
        BoxStatsCalculator boxStatsCalculator,
        PlayByPlayCalculator playByPlayCalculator,
        ScoreCalculator scoreCalculator,
        PhaseAggregator phaseAggregator,
        IRazorLightEngine engine) : base(reportDataAggregator, gameSetupAggregator, boxStatsCalculator, playByPlayCalculator, scoreCalculator, phaseAggregator, engine)
    {
    }

    protected override ReportModelBase CreateModel()
    {
        var teamOne = GetTeamOne();
        var teamTwo = GetTeamTwo();
        var halvesScores = ScoreCalculator.GetHalvesScores(FixtureId);
        var teamPlayers = GameSetupAggregator.GetTeamsPlayers(FixtureId);
        var bookings = PlayByPlayCalculator.GetBookings(FixtureId);
        // Report-model versions of both teams, which the bookings translator needs.
        var teams = TeamsValue.Of(teamOne, teamTwo).Map(ModelTranslator.Translate);
        var shotActions = PlayByPlayCalculator.GetShotActions(FixtureId);
        var substitutions = PlayByPlayCalculator.GetSubstitutions(FixtureId);
        var phaseActions = PlayByPlayCalculator.GetPhaseActions(FixtureId);

        // Must run before the roster is translated into team details and looked up for goals and
        // substitutions, so those players carry the substitution data.
        SetSubstitutionsForPlayers(teamPlayers, substitutions);

        var model = new RefereeReportModel
        {
            AvailableOfficials = AvailableOfficials,
            ScoringByHalves = halvesScores.Translate(),
            TeamOneDetails = teamOne.Translate(GetTeamOneFormation(), teamPlayers.TeamOnePersons),
            TeamTwoDetails = teamTwo.Translate(GetTeamTwoFormation(), teamPlayers.TeamTwoPersons),
            PenaltyShootoutScoring = ScoreCalculator.GetPenaltyShootout(FixtureId).Translate(teamPlayers),
            GameInformation = new GameInformation { ExtraTimes = ReportData.ExtraTimes },
            Bookings = GameEventsTranslator.TranslateBookingsEvents(bookings, teams.TeamOneValue, teams.TeamTwoValue, teamPlayers),
            ScoredGoals = GetScoredGoals(shotActions, teamPlayers, teamOne, teamTwo),
            Substitutions = GetSubstitutions(substitutions, teamPlayers, teamOne, teamTwo),
            KickOffTime = GetKickOffTime(phaseActions),
            FinalWhistleTime = GetFinalWhistleTime(phaseActions),
            HalfTimeDuration = GetHalfTimeDuration(phaseActions)
        };

        return model;
    }

    /// <summary>
    /// Turns goal-scoring shots into entries that show the score right after each goal. The lambda
    /// changes the two captured counters, so sorting by time must happen first, and ToArray
    /// enumerates once; enumerating the sequence again would keep counting from the old totals.
    /// </summary>
    private static ScoredGoal[] GetScoredGoals(IInGameShot[] allShots, TeamsPlayers teamPlayers, Team teamOne, Team teamTwo)
    {
        var teamOneScore = 0;
        var teamTwoScore = 0;

        return allShots
            .Where(s => s.ResultsInGoal)
            .OrderBy(s => s.Time)
            .Select(s =>
            {
                // A shot may have no shooter, in which case both ids are null and the lookup is
                // given nulls.
                var player = teamPlayers.GetPersonOrDefault(s.Shooter?.TeamId, s.Shooter?.PlayerId);
                var teamModel = s.TeamId == TeamId.TeamOne ? teamOne.Translate() : teamTwo.Translate();
                var time = s.Time;
                var isShotFromPenaltyAction = s.IsShotFromPenaltyAction;
                // Any shot not from team one counts for team two. The prefix increment puts the
                // new total in the string. Goals by team one, team two and team one in that order
                // give "1 - 0", "1 - 1" and "2 - 1".
                var currentScore = s.TeamId != TeamId.TeamOne ? $"{teamOneScore} - {++teamTwoScore}" : $"{++teamOneScore} - {teamTwoScore}";

                return new ScoredGoal(player, teamModel, time, isShotFromPenaltyAction, currentScore);
            })
            .ToArray();
    }

    /// <summary>
    /// Maps each substitution to its incoming and outgoing players from the roster and its team.
    /// Order is kept as supplied.
    /// </summary>
    private static ReportModel.Substitution[] GetSubstitutions(Substitution[] substitutions, TeamsPlayers teamPlayers, Team teamOne, Team teamTwo)
    {
        return substitutions
            .Select(s => new ReportModel.Substitution(
                teamPlayers.GetPersonOrDefault(s.TeamId, s.InPlayerId),
                teamPlayers.GetPersonOrDefault(s.TeamId, s.OutPlayerId),
                s.TeamId == TeamId.TeamOne ? teamOne.Translate() : teamTwo.Translate(),
                s.Time))
            .ToArray();
    }

    /// <summary>
    /// Kick-off is the first start of the first half, converted from UTC to the server's local
    /// time, or null if the first half has not started.
    /// </summary>
    private static DateTime? GetKickOffTime(IPhaseAction[] phaseActions)
    {
        var phaseStart = phaseActions.OfType<PhaseStart>().FirstOrDefault(p => p.Phase == Phase.FirstHalf);

        if (phaseStart is null)
        {
            return null;
        }

        return phaseStart.ActualTimeUtc.ToLocalTime();
    }

    /// <summary>
    /// Half-time length is the gap between the end of the first half and the start of the second
    /// half. It is null if either action is missing. For example, an end at 14:47:00 and a start at
    /// 15:02:30 give 15 minutes 30 seconds.
    /// </summary>
    private static TimeSpan? GetHalfTimeDuration(IPhaseAction[] phaseActions)
    {
        var phaseEnd = phaseActions.OfType<PhaseEnd>().FirstOrDefault(p => p.Phase == Phase.FirstHalf);

        if (phaseEnd is null)
        {
            return null;
        }

        var phaseStart = phaseActions.OfType<PhaseStart>().FirstOrDefault(p => p.Phase == Phase.SecondHalf);

        if (phaseStart is null)
        {
            return null;
        }

        // If the second half starts at or before the first half ends, the result is zero instead
        // of a negative span.
        return phaseStart.ActualTimeUtc > phaseEnd.ActualTimeUtc ? phaseStart.ActualTimeUtc - phaseEnd.ActualTimeUtc : TimeSpan.Zero;
    }

    /// <summary>
    /// Uses the first game-end action, converted to local time, or null if the game has not ended.
    /// </summary>
    private static DateTime? GetFinalWhistleTime(IPhaseAction[] phaseActions)
    {
        var gameEnd = phaseActions.OfType<GameEnd>().FirstOrDefault();

        if (gameEnd is null)
        {
            return null;
        }

        return gameEnd.ActualTimeUtc.ToLocalTime();
    }

    protected override string TemplateKey => RefereeReportTemplateName;
}
