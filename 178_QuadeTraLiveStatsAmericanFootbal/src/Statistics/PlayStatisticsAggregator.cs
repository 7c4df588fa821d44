/*
 * Keeps each fixture's play statistics in step with the action log. Handlers for action and play
 * change notifications turn each change into a play id and reload that play and its action log.
 * They filter the actions that count for stats, calculate the figures from the down series and
 * league ruleset, store them in the fixture's StatisticsAggregatedValue and raise
 * PlayStatisticsUpdated. A deleted play, a cancelled sandbox or an emptied action log removes the
 * stored figures, and PlayStatisticsDeleted is raised only if figures existed. Read methods serve
 * the stored figures, optionally filtered by period.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    public class PlayStatisticsAggregator : ReadModelAggregatorBase<StatisticsAggregatedValue>,
                                            IPlayStatisticsService
    {
        /// <summary>
        /// Turns a play plus its chosen actions, down series and ruleset into one PlayStatistics;
        /// every recalculation here goes through it.
        /// </summary>
        private readonly PlayStatisticsCalculator playStatisticsCalculator;
        private readonly IPlayService playService;
        private readonly IActionService actionService;
        /// <summary>
        /// Queried for the fixture's ruleset on every recalculation rather than cached, so the
        /// current field rules are used each time.
        /// </summary>
        private readonly ILeagueRulesetService _leagueRulesetService;

        public event EventHandler<PlayStatisticsChangedEventArgs> PlayStatisticsUpdated;
        public event EventHandler<PlayStatisticsChangedEventArgs> PlayStatisticsDeleted;

        public PlayStatisticsAggregator(IEventStreamSubscriber eventStreamSubscriber,
                                        IActionLogChangesNotifier actionLogChangesNotifier,
                                        IPlayService playService,
                                        IActionService actionService,
                                        PlayStatisticsCalculator playStatisticsCalculator,
                                        ILeagueRulesetService leagueRulesetService)
            : base(eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(actionLogChangesNotifier, nameof(actionLogChangesNotifier));
            Guard.ArgumentNotNull(playService, nameof(playService));
            Guard.ArgumentNotNull(actionService, nameof(actionService));
            Guard.ArgumentNotNull(playStatisticsCalculator, nameof(playStatisticsCalculator));
            Guard.ArgumentNotNull(leagueRulesetService, nameof(leagueRulesetService));

            this.playService = playService;
            this.actionService = actionService;
            this.playStatisticsCalculator = playStatisticsCalculator;
            _leagueRulesetService = leagueRulesetService;

            // Every action and play notification below ends in either UpdatePlayStatistics or
            // DeletePlayStatistics; the handlers only work out which play id is affected.
            actionLogChangesNotifier.ActionAddedAfter += ActionService_ActionAdded;
            actionLogChangesNotifier.ActionUpdated += ActionService_ActionUpdated;
            actionLogChangesNotifier.ActionsUpdated += ActionService_ActionsUpdated;
            actionLogChangesNotifier.ActionDeleted += ActionService_ActionDeleted;

            actionLogChangesNotifier.PlayUpdated += ActionLogAggregator_PlayUpdated;
            actionLogChangesNotifier.PlayDeleted += ActionLogAggregator_PlayDeleted;
            actionLogChangesNotifier.PlaySandboxUpdated += ActionLogAggregator_PlaySandboxUpdated;
            actionLogChangesNotifier.PlaySandboxOperationCancelled += ActionLogAggregator_PlaySandboxOperationCancelled;
        }

        public bool TryGetPlayStatistics(string fixtureId, Guid playId, out PlayStatistics playStatistics)
        {
            return GetOrCreateAggregatedValue(fixtureId).TryGetPlayStatistics(playId, out playStatistics);
        }

        public PlayStatistics[] GetPlayStatistics(string fixtureId)
        {
            return GetPlayStatistics(fixtureId, PeriodFilter.Any());
        }

        public PlayStatistics[] GetPlayStatistics(string fixtureId, PeriodFilter periodFilter)
        {
            // Returns a new array over the stored values, kept only where the period filter
            // matches the play's Period.
            return GetOrCreateAggregatedValue(fixtureId).GetAllPlayStatistics()
                .Where(x => periodFilter.Match(x.Period))
                .ToArray();
        }

        public PlayStatistics GetPlayStatisticsForPlayByPlayMessage(string fixtureId, Play play, GameAction[] playActions)
        {
            // A play with a review action is calculated from the given actions without the
            // stats-count filter and without storing the result, so the caller receives figures
            // for a play that is no longer kept.
            if (playActions.Any(x => x.Type == ActionType.Review))
            {
                var ruleset = _leagueRulesetService.GetLeagueRuleset(fixtureId);
                // The down series is still built from the plays the play service holds, even
                // though the actions come straight from the caller.
                return playStatisticsCalculator.Calculate(play, playActions,
                    GetDownSeries(fixtureId, play, ruleset.Field), ruleset);
            }

            // Without a review action only stored figures are returned, and null means none have
            // been calculated for this play yet.
            if (GetOrCreateAggregatedValue(fixtureId).TryGetPlayStatistics(play.Id, out var playStatistic))
            {
                return playStatistic;
            }

            return null;
        }

        private void ActionService_ActionAdded(object sender, GameActionAddedEventArgs e)
        {
            // Actions that are not PlayGameAction belong to no play and leave the statistics
            // untouched.
            if (e.GameAction is PlayGameAction playActionLog)
            {
                UpdatePlayStatistics(e.FixtureId, e.CorrelationId, e.TimeActualUtc, playActionLog.PlayId);
            }
        }

        private void ActionService_ActionUpdated(object sender, ActionLogChangedEventArgs e)
        {
            if (e.GameAction is PlayGameAction playActionLog)
            {
                UpdatePlayStatistics(e.FixtureId, e.CorrelationId, e.TimeActualUtc, playActionLog.PlayId);
            }
        }

        private void ActionService_ActionsUpdated(object sender, GameActionsUpdatedEventArgs e)
        {
            // A batch may hold several actions of one play; grouping by PlayId recalculates each
            // play once per batch instead of once per action.
            foreach (var playId in e.GameActions.OfType<PlayGameAction>()
                                                .GroupBy(x => x.PlayId)
                                                .Select(x => x.Key))
            {
                UpdatePlayStatistics(e.FixtureId, e.CorrelationId, e.TimeActualUtc, playId);
            }
        }

        private void ActionService_ActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            if (e.GameAction is PlayGameAction playActionLog)
            {
                UpdatePlayStatistics(e.FixtureId, e.CorrelationId, e.TimeActualUtc, playActionLog.PlayId);
            }
        }

        private void ActionLogAggregator_PlayUpdated(object sender, PlayChangedEventArgs e)
        {
            UpdatePlayStatistics(e.FixtureId, e.CorrelationId, e.TimeActualUtc, e.Play.Id);
        }

        private void ActionLogAggregator_PlaySandboxUpdated(object sender, PlaySandboxChangedEventArgs e)
        {
            // A sandbox update without a play has nothing to recalculate and is ignored.
            if (e.Play != null)
            {
                UpdatePlayStatistics(e.FixtureId, e.CorrelationId, e.TimeActualUtc, e.Play.Id);
            }
        }

        private void ActionLogAggregator_PlaySandboxOperationCancelled(object sender,
                                                                       PlaySandboxOperationCancelledEventArgs e)
        {
            // Cancelling a sandbox operation discards the figures stored under the sandbox play's
            // id.
            DeletePlayStatistics(e.FixtureId, e.SandboxPlayId, e.CorrelationId, e.TimeActualUtc);
        }

        private void ActionLogAggregator_PlayDeleted(object sender, PlayDeletedEventArgs e)
        {
            DeletePlayStatistics(e.FixtureId, e.Play.Id, e.CorrelationId, e.TimeActualUtc);
        }

        private void DeletePlayStatistics(string fixtureId,
                                          Guid playId,
                                          Guid correlationId,
                                          DateTime timeActualUtc)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            // A play with no stored figures produces no deletion event, so a repeated delete
            // notification is reported only once.
            if (!aggregatedValue.TryGetPlayStatistics(playId, out var playStatistics))
            {
                return;
            }

            aggregatedValue.DeletePlayStatistics(playId);
            PlayStatisticsDeleted?.Invoke(this, new PlayStatisticsChangedEventArgs(fixtureId, correlationId, timeActualUtc, playStatistics));
        }

        private void UpdatePlayStatistics(string fixtureId, Guid correlationId, DateTime timeActualUtc, Guid playId)
        {
            // Actions not attached to a play carry Guid.Empty as their PlayId; they have no
            // statistics to refresh.
            if (playId == default)
            {
                return;
            }

            // If the play can no longer be found, the stored figures are left as they are and no
            // event is raised.
            if (!playService.TryGetPlay(fixtureId, playId, out var play))
            {
                return;
            }

            UpdatePlayStatistics(fixtureId, correlationId, timeActualUtc, play);
        }

        private void UpdatePlayStatistics(string fixtureId, Guid correlationId, DateTime timeActualUtc, Play play)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            try
            {
                var playActionLog = actionService.GetPlayActionLog(fixtureId, play.Id);
                // With no actions left, the play's figures are removed instead of being
                // recalculated to zeros, and the deletion event is raised only if figures were
                // stored.
                if (!playActionLog.Any())
                {
                    if (aggregatedValue.TryGetPlayStatistics(play.Id, out var deletedStatistics))
                    {
                        aggregatedValue.DeletePlayStatistics(play.Id);
                        PlayStatisticsDeleted?.Invoke(this,
                                    new PlayStatisticsChangedEventArgs(fixtureId, correlationId, timeActualUtc, deletedStatistics));
                    }

                    return;
                }

                var ruleset = _leagueRulesetService.GetLeagueRuleset(fixtureId);
                // Only the actions that count for stats under the field rules feed the
                // calculation, unlike the review path in GetPlayStatisticsForPlayByPlayMessage.
                var actionsStatsCount = StatsCountActionFilter.FilterGameActionsThatStatsCount(play, playActionLog, ruleset.Field);

                var downSeries = GetDownSeries(fixtureId, play, ruleset.Field);
                // The stored value is replaced before the follow-up recalculation below, so that
                // step sees this play's new figures in the store.
                var updatedStatistics = playStatisticsCalculator.Calculate(play, actionsStatsCount, downSeries, ruleset);
                aggregatedValue.UpdatePlayStatistics(updatedStatistics);

                // Despite its name, this holds the id of the first play in the series. If the
                // updated play heads a series of more than one play, the series' last play is
                // recalculated as well, because its figures take the series as input. With series
                // [A, B, C], updating A also recalculates C, and C's own pass stops because C does
                // not head the series. Updating B triggers nothing extra. C's update event is
                // raised before A's.
                var lastPlayDownSeries = downSeries.FirstOrDefault()?.Id;
                if (lastPlayDownSeries.HasValue && lastPlayDownSeries == play.Id && downSeries.Length > 1)
                {
                    UpdatePlayStatistics(fixtureId, correlationId, timeActualUtc, downSeries.Last());
                }

                PlayStatisticsUpdated?.Invoke(this,
                    new PlayStatisticsChangedEventArgs(fixtureId, correlationId, timeActualUtc, updatedStatistics));
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so they never reach the notifier that raised the
                // change. No update event is raised for the failed play, and figures stored before
                // the failure stay in place.
                Logger.Error(ex, "Error on updating play statistics.");
            }
        }

        /// <summary>
        /// A down series is the snap plays of the same drive that share this play's first-down
        /// line, compared under the field rules. Other plays belong to no series and get an
        /// empty one.
        /// </summary>
        private Play[] GetDownSeries(string fixtureId, Play play, FieldRules fieldRules)
        {
            // Only snap plays form down series; every other play type is calculated with an empty
            // series.
            if (play.PlayType != PlayType.Snap)
            {
                return Array.Empty<Play>();
            }

            return playService.GetDrivePlays(fixtureId, play.DriveId).Where(x =>
                x.PlayType == PlayType.Snap && x.FirstDownLine.IsEqual(play.FirstDownLine, fieldRules)).ToArray();
        }

        /// <summary>
        /// Supplies a fresh, empty store whenever a fixture has none yet.
        /// </summary>
        protected override StatisticsAggregatedValue CreateAggregatedValue(string fixtureId)
        {
            return new StatisticsAggregatedValue(fixtureId);
        }

        /// <summary>
        /// No work after a rebootstrap; StatisticsAggregatedValue.StartRebootstrapping has already
        /// cleared the stored figures.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, StatisticsAggregatedValue aggregatedValue)
        {
        }

    }
}
