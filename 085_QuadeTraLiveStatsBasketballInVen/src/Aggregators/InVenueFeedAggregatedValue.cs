/*
 * Keeps the latest in-venue feed message of each type for one fixture, plus a sequenced log of
 * action messages, with access guarded by one lock object. Rebootstrapping clears all state and
 * then reloads match information, team details, competition statistics, standings and schedule
 * from the fixture's setup data. Readers get the results of each message's Clone or the log's
 * GetCloneMessages rather than the stored instances. Box score updates rewrite both teams' totals,
 * players and periods, then call UpdateLastStatusMessageFouls under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;
using TimeoutsCalculator = QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts.TimeoutsCalculator;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Translators;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Models;
using Microsoft.Extensions.Logging;
using DataContractFormattingExtensions = QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions.DataContractFormattingExtensions;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators;

public sealed partial class InVenueFeedAggregatedValue : AggregatedValueBase
{
    /// <summary>
    /// Only the three-argument constructor sets this, and StartRebootstrapping dereferences it, so
    /// rebootstrapping needs an instance built with that constructor.
    /// </summary>
    private readonly ISetupDataProvider _setupDataProvider;
    private readonly IGameRulesetProvider _gameRulesetProvider;
    /// <summary>
    /// Used here only by ApplyCompetitionStats to warn about players without a Pno.
    /// </summary>
    private readonly ILogger<InVenueFeedAggregatedValue> _logger;
    /// <summary>
    /// Sequenced action messages; LatestActionSequenceId and GetActionMessages read it while
    /// holding _sync.
    /// </summary>
    private readonly ActionMessageLog _actionMessageLog;
    /// <summary>
    /// Shared lock for the message snapshots and the action log; the readers and most Apply methods
    /// take it.
    /// </summary>
    private readonly object _sync;
    private readonly Scorer _team1Scorer;
    private readonly Scorer _team2Scorer;
    private PeriodInfoDto _currentPeriodInfoDto;
    private GameRulesInfoDto _currentRules;
    /// <summary>
    /// Like the other stored messages, this is replaced with a fresh instance by Clear and handed
    /// out through GetLastMessageClone.
    /// </summary>
    private BoxScoreMessage _lastBoxScoreMessage;
    private MatchInformationMessage _lastMatchInformationMessage;
    private OfficialsMessage _lastOfficialsMessage;
    private SetupMessage _lastSetupMessage;
    private StatusMessage _lastStatusMessage;
    private SummaryMessage _lastSummaryMessage;
    private TeamsMessage _lastTeamsMessage;
    private PlayByPlayMessage _lastPlayByPlayMessage;
    private CommentsMessage _lastCommentsMessage;
    private GameActionLog _gameActionLog;
    private TimeoutsCalculator _timeoutsCalculator;
    private ActionSide _team1ShootingDirection;
    private ActionSide _team2ShootingDirection;
    private DateTime? _matchStartTimeUtc;
    /// <summary>
    /// Competition statistics, standings and schedule stay null until setup data is applied, so
    /// GetLastMessageClone can return null for them.
    /// </summary>
    private CompetitionStatisticsMessage _competitionStatisticsMessage;

    private StandingsMessage _standingsMessage;

    private ScheduleMessage _scheduleMessage;

    private ClockStateDto _clockState;

    /// <summary>
    /// Each always-present message starts as an empty instance so GetLastMessageClone can call
    /// Clone on it without a null check.
    /// </summary>
    public InVenueFeedAggregatedValue()
    {
        _actionMessageLog = new ActionMessageLog();
        _lastStatusMessage = new StatusMessage();
        _lastSetupMessage = new SetupMessage();
        _lastMatchInformationMessage = new MatchInformationMessage();
        _lastTeamsMessage = new TeamsMessage();
        _lastOfficialsMessage = new OfficialsMessage();
        _lastSummaryMessage = new SummaryMessage();
        _lastBoxScoreMessage = new BoxScoreMessage();
        _lastPlayByPlayMessage = new PlayByPlayMessage();
        _lastCommentsMessage = new CommentsMessage();
        _competitionStatisticsMessage = null;
        _standingsMessage = null;
        _scheduleMessage = null;

        _team1Scorer = new Scorer();
        _team2Scorer = new Scorer();
        _sync = new object();
        _timeoutsCalculator = null;

        _gameActionLog = new GameActionLog();
    }

    /// <summary>
    /// Chains to the parameterless constructor so the messages, scorers, lock and logs exist before
    /// the dependencies are assigned.
    /// </summary>
    public InVenueFeedAggregatedValue(ISetupDataProvider setupDataProvider, IGameRulesetProvider gameRulesetProvider, ILogger<InVenueFeedAggregatedValue> logger)
        : this()
    {
        _setupDataProvider = setupDataProvider;
        _gameRulesetProvider = gameRulesetProvider;
        _logger = logger;
    }

    public int LatestActionSequenceId
    {
        get
        {
            lock (_sync)
            {
                return _actionMessageLog.LastSequenceId;
            }
        }
    }

    /// <summary>
    /// Set from the Tvfeed license option and reset to false by Clear.
    /// </summary>
    internal bool FeedEnabledByLicense { get; private set; }

    /// <summary>
    /// Clear runs first so nothing from the previous state survives. If the provider returns no
    /// setup for FixtureId, every message is left in its cleared state.
    /// </summary>
    public override void StartRebootstrapping()
    {
        Clear();

        base.StartRebootstrapping();

        // Setup the GameSetup message
        GameSetup gameSetup = _setupDataProvider.Get(FixtureId);
        if (gameSetup != null)
        {
            ApplyGameDetailsData(gameSetup);
            ApplyTeamsData(gameSetup);

            // These three replace the null pre-match messages left by Clear.
            ApplyCompetitionStats(gameSetup);
            ApplyStandings(gameSetup);
            ApplySchedule(gameSetup);
        }
    }

    /// <summary>
    /// The scorers are readonly fields, so they are Reset rather than replaced. Every stored
    /// message is replaced with a fresh instance, or set to null for the pre-match ones.
    /// </summary>
    public void Clear()
    {
        _lastStatusMessage = new StatusMessage();
        _lastSetupMessage = new SetupMessage();
        _lastMatchInformationMessage = new MatchInformationMessage();
        _lastTeamsMessage = new TeamsMessage();
        _lastOfficialsMessage = new OfficialsMessage();
        _lastSummaryMessage = new SummaryMessage();
        _lastBoxScoreMessage = new BoxScoreMessage();
        _lastPlayByPlayMessage = new PlayByPlayMessage();
            
        _lastCommentsMessage = new CommentsMessage();
        _competitionStatisticsMessage = null;
        _standingsMessage = null;
        _scheduleMessage = null;
        _timeoutsCalculator = null;

        _team1Scorer.Reset();
        _team2Scorer.Reset();
        _actionMessageLog.Clear();
        _currentPeriodInfoDto = null;
        _currentRules = null;
        _team1ShootingDirection = ActionSide.Unspecified;
        _team2ShootingDirection = ActionSide.Unspecified;
        _matchStartTimeUtc = null;
        FeedEnabledByLicense = false;

        _gameActionLog = new GameActionLog();
    }
        
    /// <summary>
    /// Delegates to the log's GetCloneMessages under _sync, the same lock LatestActionSequenceId
    /// uses.
    /// </summary>
    public ActionMessage[] GetActionMessages(int fromMessageIdExclusive)
    {
        lock (_sync)
        {
            return _actionMessageLog.GetCloneMessages(fromMessageIdExclusive);
        }
    }

    /// <summary>
    /// cs, sd and sc can yield null before setup data is applied. Any MessageType not listed throws
    /// instead of returning null.
    /// </summary>
    public QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase GetLastMessageClone(MessageType type)
    {
        lock (_sync)
        {
            switch (type)
            {
                case MessageType.st:
                    return _lastStatusMessage.Clone();
                case MessageType.se:
                    return _lastSetupMessage.Clone();
                case MessageType.mi:
                    return _lastMatchInformationMessage.Clone();
                case MessageType.te:
                    return _lastTeamsMessage.Clone();
                case MessageType.of:
                    return _lastOfficialsMessage.Clone();
                case MessageType.su:
                    return _lastSummaryMessage.Clone();
                case MessageType.box:
                    return _lastBoxScoreMessage.Clone();
                case MessageType.pbp:
                    return _lastPlayByPlayMessage.Clone();
                case MessageType.cm:
                    return _lastCommentsMessage.Clone();
                case MessageType.cs:
                    return _competitionStatisticsMessage?.Clone();

                case MessageType.sd:
                    return _standingsMessage?.Clone();

                case MessageType.sc:
                    return _scheduleMessage?.Clone();

                default:
                    throw new InvalidOperationException($"Invalid message type requested: {type}");
            }
        }
    }

    /// <summary>
    /// Unlike ApplyStandings and ApplySchedule, this dereferences gameSetup and its
    /// MatchInformation without null checks. Team one is translated as number 1 and team two as
    /// number 2.
    /// </summary>
    public void ApplyCompetitionStats(GameSetup gameSetup)
    {
        lock (_sync)
        {
            _competitionStatisticsMessage = new CompetitionStatisticsMessage
            {
                Teams = new[]
                {
                    PreMatchTranslator.Translate(gameSetup.MatchInformation.TeamOne, 1),
                    PreMatchTranslator.Translate(gameSetup.MatchInformation.TeamTwo, 2),
                }
            };

            // Counts players with a negative Pno across both teams. For example, two such players
            // in team 1 and one in team 2 give one warning reporting 3; a count of 0 logs nothing.
            var cnt = _competitionStatisticsMessage.Teams.SelectMany(x => x.Players).Count(x => x.Pno < 0);
            if (cnt != 0)
            {
                _logger.LogWarning($"Prematch returned {cnt} players without Pno. InVenueFeed defaulted to negative indices");
            }
        }
    }

    public void ApplyStandings(GameSetup gameSetup)
    {
        lock (_sync)
        {
            // A null setup or null Standings still produces a message, with a null Standings
            // array, so the sd message becomes non-null.
            _standingsMessage = new StandingsMessage
            {
                Standings = gameSetup?.Standings?.Select(PreMatchTranslator.Translate).ToArray()
            };
        }
    }

    public void ApplySchedule(GameSetup gameSetup)
    {
        lock (_sync)
        {
            // As with standings, a missing schedule gives a message whose ScheduledMatches is
            // null, not a null message.
            _scheduleMessage = new ScheduleMessage
            {
                ScheduledMatches = gameSetup?.ScheduledMatches?.Select(PreMatchTranslator.Translate).ToArray()
            };
        }
    }

    public void ApplyGameDetailsData(GameSetup gameSetup)
    {
        lock (_sync)
        {
            // Updates the existing message in place instead of replacing it.
            _lastMatchInformationMessage.Update(gameSetup?.MatchInformation);
        }
    }

    /// <summary>
    /// gameSetup and its MatchInformation must be non-null. Team number 1 takes TeamOne's details
    /// and number 2 takes TeamTwo's.
    /// </summary>
    public void ApplyTeamsData(GameSetup gameSetup)
    {
        lock (_sync)
        {
            ApplyTeamDetails(GetLastTeamsMessageTeam(1), gameSetup.MatchInformation.TeamOne);
            ApplyTeamDetails(GetLastTeamsMessageTeam(2), gameSetup.MatchInformation.TeamTwo);
        }
    }

    /// <summary>
    /// A team missing from the setup leaves that team's current details untouched.
    /// </summary>
    private void ApplyTeamDetails(TeamsMessageTeam teamMessage, Team teamSetup)
    {
        if (teamSetup == null)
        {
            return;
        }

        teamMessage.Detail.Update(teamSetup.Details);
    }

    /// <summary>
    /// Teams index 0 is team 1 and index 1 is team 2. For each team, the totals, player rows and
    /// per-period entries are rebuilt from the event's box score, scoring statistics and challenge
    /// info. UpdateLastStatusMessageFouls runs only after both teams are written.
    /// </summary>
    public void ApplyBoxScoreUpdated(
        BoxScoreWithPeriodBoxScores eventArgsBoxScore,
        ScoringStatistics scoringStats,
        HeadCoachChallengePeriodInfo[] hccInfo)
    {
        lock (_sync)
        {
            // The attempted and remaining challenges both come from hccInfo for this team.
            _lastBoxScoreMessage.Teams[0].Total.Team = eventArgsBoxScore.Total.Team1BoxScore.ToBoxScoreMessageTeamStats(
                scoringStats.Team1,
                hccInfo.GetTeamAttemptedChallenges(TeamIdDto.Team1),
                hccInfo.GetTeamRemainingChallenges(TeamIdDto.Team1));

            _lastBoxScoreMessage.Teams[0].Total.Players = eventArgsBoxScore.Total.Team1BoxScore.GetAllPlayersBoxScoreEntries()
                .Select(e => e.ToBoxScoreMessagePlayerStats())
                .ToArray();

            // Rebuilt on every call, with one entry per period box score. Stale periods are not
            // kept.
            _lastBoxScoreMessage.Teams[0].Periods = eventArgsBoxScore.PeriodBoxScores
                .Select(pbx => pbx.ToPeriodBoxScore(scoringStats, hccInfo, TeamIdDto.Team1))
                .ToArray();

            _lastBoxScoreMessage.Teams[1].Total.Team = eventArgsBoxScore.Total.Team2BoxScore.ToBoxScoreMessageTeamStats(
                scoringStats.Team2,
                hccInfo.GetTeamAttemptedChallenges(TeamIdDto.Team2),
                hccInfo.GetTeamRemainingChallenges(TeamIdDto.Team2));

            _lastBoxScoreMessage.Teams[1].Total.Players = eventArgsBoxScore.Total.Team2BoxScore.GetAllPlayersBoxScoreEntries()
                .Select(e => e.ToBoxScoreMessagePlayerStats())
                .ToArray();

            _lastBoxScoreMessage.Teams[1].Periods = eventArgsBoxScore.PeriodBoxScores
                .Select(pbx => pbx.ToPeriodBoxScore(scoringStats, hccInfo, TeamIdDto.Team2))
                .ToArray();

            UpdateLastStatusMessageFouls();
        }
    }

    /// <summary>
    /// Copies only the Tvfeed option into FeedEnabledByLicense.
    /// </summary>
    public void ApplyLicenseOptionsSet(LicenseOptionsSetEventDto eventDto)
    {
        FeedEnabledByLicense = eventDto.Options.Tvfeed;
    }

    /// <summary>
    /// Mutates the given children in place and returns the kept ones. Steal, FoulOn and Block take
    /// the parent's opponent as team; Assist takes the parent's own team. All kept children take
    /// the parent's clock through SetGameTime with _currentRules. Turnovers and any other type are
    /// dropped, since the switch has no default. For example, a team 1 parent with [Turnover,
    /// Steal, Assist] yields [Steal as team 2, Assist as team 1].
    /// </summary>
    private ActionMessage[] UpdateChildEventsTeamAndClockByParent(GameActionTimeInfoDto parentClock, 
        TeamIdDto parentTeamId, 
        ActionMessage[] children)
    {
        var result = new List<ActionMessage>();

        foreach (var child in children)
        {
            switch (child.ActionType)
            {
                case ActionType.Turnover:
                    // Skips the turnover so it never reaches the result.
                    continue;
                // children with the opponent as team
                case ActionType.Steal:
                case ActionType.FoulOn:
                case ActionType.Block:
                    child.TeamNumber = parentTeamId.Opponent().ToDataContractFormat();
                    child.SetGameTime(parentClock, _currentRules);
                    result.Add(child);
                    break;
                // children with the same team
                case ActionType.Assist:
                    child.TeamNumber = parentTeamId.ToDataContractFormat();
                    child.SetGameTime(parentClock, _currentRules);
                    result.Add(child);
                    break;
            }
        }

        return result.ToArray();
    }
}
