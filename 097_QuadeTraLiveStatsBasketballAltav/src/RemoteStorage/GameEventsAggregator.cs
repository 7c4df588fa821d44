/*
 * Watches period-confirmed and match-completed events for fixtures whose id passes
 * IsDwhFixtureKey. For each such fixture it tracks the last confirmed period and whether the match
 * completed. On each qualifying event it exports the game and publishes it to remote storage, and
 * it stops publishing once completion has been recorded.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer.RemoteStorage
{
    public class GameEventsAggregator : AltavelReadModelAggregator<GameValue>
    {
        private readonly IRemoteGamesStorage remoteGamesStorage;
        private readonly IGameFileExporter gameExporter;
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameEventsAggregator>();

        public GameEventsAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            IRemoteGamesStorage remoteGamesStorage,
            IGameFileExporter gameExporter)
            : base(eventStreamSubscriber)
        {
            this.remoteGamesStorage = remoteGamesStorage;
            this.gameExporter = gameExporter;
            Dispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);
        }

        private void ApplyEvent(MatchCompletedEventDto @event)
        {
            HanldeEvent(@event.FixtureId, gameValue =>
            {
                gameValue.IsGameFinilized = true;
            });
        }

        private void ApplyEvent(PeriodConfirmedEventDto @event)
        {
            HanldeEvent(@event.FixtureId, gameValue =>
            {
                gameValue.LastCompletedPerion = @event.Period;
            });
        }

        protected override void AfterRebootstrap(string fixtureId, GameValue aggregatedValue)
        {
        }

        /// <summary>
        /// Reads the finalized flag before applying the update, so a publish happens for each
        /// qualifying event up to and including match completion, but not for any event after it.
        /// Example: a period is confirmed and the game is published; the match completes and, since
        /// the flag was still false, the game is published again; a later period confirmation finds
        /// the flag already true and publishes nothing. Events replayed during rebootstrapping
        /// never publish.
        /// </summary>
        private void HanldeEvent(string fixtureId, Action<GameValue> gameValueUpdater)
        {
            if (!fixtureId.IsDwhFixtureKey())
            {
                return;
            }

            try
            {
                var gameValue = GetOrCreateAggregatedValue(fixtureId);
                var gameState = gameValue.IsGameFinilized;
                gameValueUpdater(gameValue);

                if (!gameValue.IsRebootstrapping && !gameState)
                {
                    var gameFile = gameExporter.Export(fixtureId);
                    // Publishing is not awaited. A faulted publish is only logged, by this
                    // continuation, and is not retried.
                    remoteGamesStorage.PublishGame(gameFile, null).ContinueWith(
                        t => Logger.Error(t.Exception, "Error while exporting game to remote storage"),
                        TaskContinuationOptions.OnlyOnFaulted);
                }
            }
            catch (Exception ex)
            {
                // Synchronous failures, such as NoDataToExport from the exporter, are logged and
                // swallowed so event dispatch continues.
                Logger.Error(ex, "Error while exporting game to remote storage");
            }
        }
    }
}
