/*
 * Tracks each fixture's game progress from period-confirmed and match-completed events and pushes
 * the game to remote storage. For each event whose fixture id passes IsDwhFixtureKey, that
 * fixture's GameValue is updated. If the aggregator is not rebootstrapping and the game was not
 * finalized before the update, the game is exported and published with the current UTC time, and
 * RemoteStorageStatusChanged is raised. So every confirmed period republishes an unfinished game,
 * the match-completed event publishes it once more, and later events publish nothing.
 */
using System;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage
{
    public class GameEventsAggregator : ReadModelAggregator<GameValue>, IRemoteStorageStatusUpdater
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameEventsAggregator>();

        private readonly IRemoteGamesStorage remoteGamesStorage;
        private readonly IGameFileExporter gameExporter;
        
        public GameEventsAggregator(
            QuadeTra.LiveStats.Aggregation.V2.IEventStreamSubscriber eventStreamSubscriber, IRemoteGamesStorage remoteGamesStorage, IGameFileExporter gameExporter) : base(eventStreamSubscriber)
        {
            this.remoteGamesStorage = remoteGamesStorage;
            this.gameExporter = gameExporter;

            // Registering both event types routes each one to the matching ApplyEvent overload.
            Dispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);
        }

        private void ApplyEvent(MatchCompletedEventDto @event)
        {
            HanldeEvent(@event.FixtureId, gameValue =>
            {
                // Storing the sequence number is what makes IsGameFinilized true for this fixture.
                gameValue.GameFinalizationEventSequenceNo = @event.SequenceNo;
            });
        }

        private void ApplyEvent(PeriodConfirmedEventDto @event)
        {
            HanldeEvent(@event.FixtureId, gameValue =>
            {
                gameValue.LastCompletedPerion = @event.Period;
            });
        }

        public event EventHandler<RemoteStorageStatusChangedEventArgs> RemoteStorageStatusChanged;

        protected override void AfterRebootstrap(string fixtureId, GameValue aggregatedValue)
        {
        }

        /// <summary>
        /// This is async void, so callers do not wait for publishing; exceptions are caught and
        /// logged here instead of reaching them.
        /// </summary>
        private async void HanldeEvent(string fixtureId, Action<GameValue> gameValueUpdater)
        {
            if (!fixtureId.IsDwhFixtureKey())
                return;

            try
            {
                var gameValue = GetOrCreateAggregatedValue(fixtureId);

                // The state is captured before the update so the completing event itself still
                // publishes. For example, if the game is unfinalized and sequence 57 is stored,
                // previous is false, so one final publish goes out with the finalized flag true.
                var previousGameFinalizationState = gameValue.IsGameFinilized;
                gameValueUpdater(gameValue);
                
                // Events replayed during rebootstrapping only rebuild state and trigger no export.
                if (!gameValue.IsRebootstrapping && !previousGameFinalizationState )
                {
                    var gameFile = gameExporter.Export(fixtureId);
                    // The current UTC time is passed as the published file's modification
                    // timestamp.
                    await remoteGamesStorage.PublishGame(gameFile, DateTime.UtcNow);

                    // Both sequence numbers are passed as 0, so only the fixture id and the
                    // finalization flag carry information.
                    RemoteStorageStatusChanged?.Invoke(this, new RemoteStorageStatusChangedEventArgs(fixtureId, 0, 0, gameValue.IsGameFinilized));
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Error while exporting game to remote storage");
            }
        }
    }

    /// <summary>
    /// Per-fixture state: the last confirmed period, and the sequence number of the match-completed
    /// event, whose mere presence means finalized.
    /// </summary>
    public class GameValue : AggregatedValueBase
    {
        public PeriodInfoDto LastCompletedPerion { get; set; }
        public int? GameFinalizationEventSequenceNo { get; set; }
           
        public bool IsGameFinilized => GameFinalizationEventSequenceNo != null;

        /// <summary>
        /// Both values are cleared before the base rebootstrap so they are rebuilt only from
        /// replayed events.
        /// </summary>
        public override void StartRebootstrapping()
        {
            GameFinalizationEventSequenceNo = null;
            LastCompletedPerion = null;
            base.StartRebootstrapping();
        }
    }
}
