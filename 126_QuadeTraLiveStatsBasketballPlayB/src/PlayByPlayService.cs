/*
 * Builds the play-by-play for one fixture from its aggregated game. Each logged parent action is
 * translated into a play-by-play action, filtered, and, when the filter allows, followed by its
 * child actions. The results are fed to a stats summary and then grouped into per-period blocks
 * that carry each period's starters. Only actions inside the requested period-time window go into
 * the blocks. One lock object makes concurrent calls run one at a time.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using Microsoft.Extensions.Logging;
using Foul = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.Foul;
using FreeThrow = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.FreeThrow;
using GameAction = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.GameAction;
using JumpBall = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.JumpBall;
using Timeout = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.Timeout;
using PlayerModel = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team.PlayerModel;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay;

public sealed class PlayByPlayService
{
    private readonly ILogger<PlayByPlayService> _logger;
    private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
    private readonly IGameAggregator _gameAggregator;
    /// <summary>
    /// Held for the whole of GetPlayByPlay, so calls on one instance never overlap.
    /// </summary>
    private readonly object _lockObject;

    public PlayByPlayService(ILogger<PlayByPlayService> logger, PlayersOnCourtReadModelAggregator playersOnCourtAggregator, IGameAggregator gameAggregator)
    {
        _logger = logger;
        _playersOnCourtAggregator = playersOnCourtAggregator;
        _gameAggregator = gameAggregator;
        _lockObject = new object();
    }

    public Model.PlayByPlay GetPlayByPlay(
        string fixtureId,
        PlayByPlayFilterModel filter,
        MatchTimeRange timeRange = null,
        bool includeChildActions = true)
    {
        lock (_lockObject)
        {
            // Missing bounds become the minimum and maximum period time, so the check below lets
            // every action through.
            var from = timeRange?.From == null ? PeriodTime.MinimumPeriodTime() : timeRange.From;
            var to = timeRange?.To == null ? PeriodTime.MaximumPeriodTime() : timeRange.To;

            var periods = new List<PeriodPlayByPlay>();
            Period currentPeriod = null;

            var gameValue = _gameAggregator.GetAggregatedValue(fixtureId);

            // Resolves starter IDs to roster players through the captured game value. An ID with
            // no player is logged and skipped, so the list can be shorter than the starters array.
            // It reads currentPeriod for the log message, so it must only be called after
            // currentPeriod is set.
            List<PlayerModel> GetPlayers(long[] playersOnCourt, TeamIdDto teamId)
            {
                var players = new List<PlayerModel>();
                foreach (var starterId in playersOnCourt)
                {
                    var player = gameValue.ActionLog.GetPlayer(teamId, starterId);
                    if (player == null)
                    {
                        _logger.LogError(
                            "Period ({period}) contains starter ({starter}) that not exist or is not active in {team} players.",
                            currentPeriod.Number, starterId, teamId);
                    }
                    else
                    {
                        players.Add(player);
                    }
                }

                return players;
            }

            var summary = new StatsSummaryAggregateCalculator();

            // These are the same bounds expressed as match time. They are used only to decide
            // whether a period's end falls inside the range. Missing bounds become zero and
            // TimeSpan.MaxValue.
            var fromTimeRange = timeRange?.From?.CalculateMatchTime(gameValue.GameSetup.GameRules)
                                ?? TimeSpan.Zero;

            var toTimeRange = timeRange?.To?.CalculateMatchTime(gameValue.GameSetup.GameRules)
                              ?? TimeSpan.MaxValue;

            var actions = gameValue
                          .ActionLog.GetGameActions<ParentGameAction>()
                          .ToArray();


            // The sequence is already flattened: when includeChildActions is true, each child
            // follows its parent as a separate entry.
            foreach (var action in Filter(actions, filter, includeChildActions))
            {
                // Stats are processed before the time-window check, so actions outside the window
                // still count toward the summary.
                ProcessStats(summary, action, includeChildActions);
                if (action.Time.PeriodTime < from || action.Time.PeriodTime > to)
                {
                    continue;
                }

                // A new block opens each time the period changes from the previous action's.
                // Actions of one period are grouped together only where they appear consecutively.
                if (currentPeriod != action.Time.Period)
                {
                    currentPeriod = action.Time.Period;

                    var starters =
                        _playersOnCourtAggregator.GetPeriodStarters(fixtureId,
                            new Period(currentPeriod.Number, currentPeriod.IsOvertime));

                    var playersA = GetPlayers(starters[TeamIdDto.Team1], TeamIdDto.Team1);
                    var playersB = GetPlayers(starters[TeamIdDto.Team2], TeamIdDto.Team2);

                    // This is the match time at period time zero of the current period.
                    var periodOffsetTime = new PeriodTime(currentPeriod.Number, currentPeriod.IsOvertime, TimeSpan.Zero)
                        .CalculateMatchTime(gameValue.GameSetup.GameRules);
                    periods.Add(new PeriodPlayByPlay(currentPeriod, playersA, playersB)
                    {
                        IsEndOfMatchPeriod = gameValue.GameState.MatchEndedPeriod != null && gameValue.GameState.MatchEndedPeriod == currentPeriod,
                        IsEndOfPeriodIncluded = gameValue.GameState.AllFinishedPeriods.Select(p => p.Period).Contains(currentPeriod) && fromTimeRange <= periodOffsetTime && periodOffsetTime <= toTimeRange
                    });
                }

                // Last() cannot fail here, because the first action that passes the window check
                // always creates a block first.
                periods.Last().AddGameAction(action);
            }

            return new Model.PlayByPlay(periods);
        }
    }

    /// <summary>
    /// Translates every logged action before any filtering, so an unsupported type fails the whole
    /// call even if the filter would have dropped it.
    /// </summary>
    private IEnumerable<GameAction> Filter(
        ParentGameAction[] actions,
        PlayByPlayFilterModel filter,
        bool includeChildActions)
    {
        var gameActions = actions.Select(Translate);
        return Filter(gameActions.ToArray(), filter, includeChildActions);
    }

    /// <summary>
    /// Maps each logged model to its play-by-play action by runtime type. Any other type throws
    /// NotSupportedException.
    /// </summary>
    private static GameAction Translate(ParentGameAction action)
    {
        if (action is FieldGoalModel fieldGoal)
        {
            return new FieldGoal(fieldGoal);
        }

        if (action is FoulModel foul)
        {
            return new Foul(foul);
        }

        if (action is TurnoverModel turnover)
        {
            return new Turnover(turnover);
        }

        if (action is FreeThrowModel freeThrow)
        {
            return new FreeThrow(freeThrow);
        }

        if (action is InitialJumpBallModel initialJumpBall)
        {
            return new JumpBall(initialJumpBall);
        }

        if (action is JumpBallSituationModel jumpBall)
        {
            return new JumpBallSituation(jumpBall);
        }

        if (action is SubstitutionModel substitution)
        {
            return new Substitution(substitution);
        }

        if (action is TimeOutModel timeOut)
        {
            return new Timeout(timeOut);
        }

        if (action is HeadCoachChallengeModel headCoachChallengeModel)
        {
            return new HeadCoachChallenge(headCoachChallengeModel);
        }

        throw new NotSupportedException();
    }

    /// <summary>
    /// Children are appended right after their parent and are not themselves run through the
    /// filters.
    /// </summary>
    private IEnumerable<GameAction> Filter(
        GameAction[] gameActions,
        PlayByPlayFilterModel filter,
        bool includeChildActions)
    {
        var result = new List<GameAction>();
        var filteredActions = gameActions as IEnumerable<GameAction>;
        // Scoring-only mode keeps successful shots and skips children, even when
        // includeChildActions is true.
        if (filter.OnlyScoringActions)
        {
            filteredActions = filteredActions.OfType<Shot>().Where(s => s.Succeeded);
        }
        else if (!filter.IsFull)
        {
            // An action passes if any predicate matches. If GetFilters returns no predicates, Any
            // is false for every action and nothing is kept.
            var filters = filter.GetFilters();
            filteredActions = gameActions.Where(x => filters.Any(f => f(x)));
        }

        foreach (var gameAction in filteredActions)
        {
            result.Add(gameAction);
            
            // do not add any child actions if we are filtering only scoring actions...
            if (filter.OnlyScoringActions)
            {
                continue;
            }

            if (includeChildActions)
            {
                result.AddRange(gameAction.GetChildren());
            }
        }

        return result;
    }

    /// <summary>
    /// Ensures the summary sees each child exactly once, whichever way children were delivered.
    /// </summary>
    private static void ProcessStats(
        StatsSummaryAggregateCalculator statsSummaryAggregateCalculator,
        GameAction gameAction,
        bool includeChildActions)
    {
        statsSummaryAggregateCalculator.Process(gameAction);

        // Here the children are already separate entries in the filtered sequence, so processing
        // them again would count them twice.
        if (includeChildActions)
        {
            // Child actions will be processed from the result of the GetChildren() method.
            return;
        }

        // When children are not in the sequence, they are processed here so the stats still
        // include them.
        var children = gameAction.GetChildren();

        foreach (var child in children)
        {
            statsSummaryAggregateCalculator.Process(child);
        }
    }
}
