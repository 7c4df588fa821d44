/*
 * Keeps drive statistics per fixture in step with play statistics and game events, and raises
 * DriveStatisticsUpdated after each change. The constructor subscribes to the play statistics
 * service's update and delete events and registers ruleset and game-finished events with the
 * Dispatcher. Each handler follows the same path: get or create the fixture's
 * DriveStatisticsAggregatedValue, find the affected Drive through IDriveService, let the
 * aggregated value recompute, then read the result back and raise the event. Queries use the same
 * per-fixture value. After a rebootstrap, the fixture's play statistics are replayed into that
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models.TotalStatistics;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives
{
    public class DriveStatisticsAggregator : ReadModelAggregatorBase<DriveStatisticsAggregatedValue>, IDriveStatisticsService
    {
        private readonly IPlayStatisticsService _playStatisticsService;

        private readonly ILeagueRulesetService _leagueRulesetService;

        private readonly IDriveService _driveService;

        public DriveStatisticsAggregator(
                IDriveService driveService, 
                IPlayStatisticsService playStatisticsService, 
                IEventStreamSubscriber eventStreamSubscriber, 
                ILeagueRulesetService leagueRulesetService)
            : base(eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(playStatisticsService, nameof(playStatisticsService));
            Guard.ArgumentNotNull(driveService, nameof(driveService));
            _driveService = driveService;

            _playStatisticsService = playStatisticsService;

            _leagueRulesetService = leagueRulesetService;

            // From this point on, play statistics changes for any fixture reach the two handlers
            // below.
            playStatisticsService.PlayStatisticsUpdated += HandlePlayStatisticsUpdated;

            playStatisticsService.PlayStatisticsDeleted += HandlePlayStatisticsDeleted;

            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<GameFinishedEvent>(this, HandleEvent);
        }

        public event EventHandler<DriveStatisticUpdatedEventArgs> DriveStatisticsUpdated;

        /// <summary>
        /// Sets the GameFinished flag before the last drive is recomputed, so UpdateDriveStatistics
        /// already sees a finished game. When the fixture has no drive, the flag is still kept but
        /// no event is raised.
        /// </summary>
        private void HandleEvent(GameFinishedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregatedValue.GameFinished = true;

            Drive lastDrive;
            // The returned bool is ignored; the null check below decides whether there is a last
            // drive.
            _driveService.TryGetLastDrive(@event.FixtureId, out lastDrive);

            if (lastDrive == null)
            {
                return;
            }

            aggregatedValue.UpdateDriveStatistics(lastDrive);

            DriveStatisticsUpdated?.Invoke(
                this,
                new DriveStatisticUpdatedEventArgs(
                    @event.FixtureId,
                    @event.Metadata.CorrelationId,
                    @event.UtcEventTime,
                    lastDrive.Id,
                    aggregatedValue.GetDriveStatisticsOrDefault(lastDrive.Id)));
        }

        /// <summary>
        /// Only stores the ruleset's period length on the fixture's value. No statistics are
        /// recomputed and no event is raised here.
        /// </summary>
        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);

            aggregatedValue.PeriodLength = @event.Ruleset.PeriodLengthMinutes;
        }

        public TotalDriveStatistics GetTotalTeamDriveStatistics(string fixtureId, TeamId teamId)
        {
            // Delegates with PeriodFilter.Any(), so this gives the same result as passing a null
            // filter to the overload below.
            return GetTotalTeamDriveStatistics(fixtureId, teamId, PeriodFilter.Any());
        }

        public TotalDriveStatistics GetTotalTeamDriveStatistics(string fixtureId,
            TeamId teamId,
            PeriodFilter periodFilter)
        {
            if (periodFilter == null)
            {
                periodFilter = PeriodFilter.Any();
            }
            // Going through GetOrCreateAggregatedValue means a query for a fixture never seen
            // before creates an empty value for it.
            return GetOrCreateAggregatedValue(fixtureId).GetTotalTeamDriveStatistics(teamId, periodFilter);
        }

        public DriveStatistics GetDriveStatisticsOrDefault(string fixtureId, Guid driveId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetDriveStatisticsOrDefault(driveId);
        }

        /// <summary>
        /// Removes a deleted play from its drive and reports the affected drives. The fixture value
        /// is created before the empty-drive check, so even plays without a drive register the
        /// fixture.
        /// </summary>
        private void HandlePlayStatisticsDeleted(object sender, PlayStatisticsChangedEventArgs e)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            if (e.PlayStatistics.DriveId == Guid.Empty)
            {
                return;
            }
            try
            {
                Guid driveId = e.PlayStatistics.DriveId;
                Drive drive = _driveService
                    .GetDrives(e.FixtureId)
                    .ToArray()
                    .FirstOrDefault(x => x.Id == driveId);

                if (drive == null)
                {
                    return;
                }

                Drive nextDrive = null;
                // The following drive is looked up because RemoveAndUpdateStatistics is given it
                // along with the deleted play's drive. When there is none, nextDrive stays null.
                _driveService.TryGetNextDrive(e.FixtureId, drive.Id, out nextDrive);

                aggregatedValue.RemoveAndUpdateStatistics(drive, nextDrive, e.PlayStatistics.PlayId);

                // When there is a next drive, the deleted play's own drive is reported first and the
                // next drive's statistics follow.
                var changedDriveStatistics = aggregatedValue.GetDriveStatisticsOrDefault(driveId);
                if (nextDrive != null && changedDriveStatistics != null)
                {
                    this.DriveStatisticsUpdated?.Invoke(
                        this,
                        new DriveStatisticUpdatedEventArgs(
                            e.FixtureId,
                            e.CorrelationId,
                            e.TimeActualUtc,
                            driveId,
                            changedDriveStatistics));
                }

                // With no next drive, this is the deleted play's own drive and only one event is
                // raised. With a next drive, a second event carries that drive's statistics.
                var driveStatistics = nextDrive == null
                    ? changedDriveStatistics
                    : aggregatedValue.GetDriveStatisticsOrDefault(nextDrive.Id);
                
                if (driveStatistics == null)
                {
                    return;
                }

                this.DriveStatisticsUpdated?.Invoke(
                    this,
                    new DriveStatisticUpdatedEventArgs(
                        e.FixtureId,
                        e.CorrelationId,
                        e.TimeActualUtc,
                        driveStatistics.DriveId,
                        driveStatistics));
            }
            catch (Exception ex)
            {
                // Any failure after the drive-id check is logged and swallowed, so it does not
                // propagate back to the play statistics service that raised the event.
                Logger.Error(ex, "Error on updating drive statistics.");
            }
        }

        /// <summary>
        /// Adds or refreshes one play in its drive and raises one event for that drive. Plays with
        /// an empty drive id, or whose drive IDriveService cannot find, are ignored.
        /// </summary>
        private void HandlePlayStatisticsUpdated(object sender, PlayStatisticsChangedEventArgs e)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            if (e.PlayStatistics.DriveId == Guid.Empty)
            {
                return;
            }
            try
            {
                Guid driveId = e.PlayStatistics.DriveId;
                Drive drive;
                var getSuccess = _driveService.TryGetDrive(e.FixtureId, driveId, out drive);

                if (!getSuccess)
                {
                    return;
                }

                aggregatedValue.AddAndUpdateStatistics(drive, e.PlayStatistics);

                DriveStatisticsUpdated?.Invoke(
                    this,
                    new DriveStatisticUpdatedEventArgs(
                        e.FixtureId,
                        e.CorrelationId,
                        e.TimeActualUtc,
                        driveId,
                        aggregatedValue.GetDriveStatisticsOrDefault(drive.Id)));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error on updating drive statistics");
            }
        }

        /// <summary>
        /// Factory used by the base class whenever a fixture has no value yet; each value receives
        /// the drive and league ruleset services.
        /// </summary>
        protected override DriveStatisticsAggregatedValue CreateAggregatedValue(string fixtureId)
        {
            return new DriveStatisticsAggregatedValue(fixtureId, _driveService, _leagueRulesetService);
        }

        /// <summary>
        /// Replays every play statistics entry through AddAndUpdateStatistics in the order the
        /// service returns it. Plays whose drive cannot be found are skipped, and no
        /// DriveStatisticsUpdated events are raised during the replay.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, DriveStatisticsAggregatedValue value)
        {
            IEnumerable<Plays.PlayStatistics> playStatisticsCollection = _playStatisticsService.GetPlayStatistics(fixtureId);
            foreach (var playStatistics in playStatisticsCollection)
            {
                Drive drive;
                if (_driveService.TryGetDrive(fixtureId, playStatistics.DriveId, out drive))
                {
                    value.AddAndUpdateStatistics(drive, playStatistics);
                }
            }
        }
    }
}
