/*
 * Deletes every archived game in the background. Clean starts the work on the thread pool and
 * returns at once, without handing back a task to await. The game data manager supplies the
 * archived list, and the lifecycle manager deletes the games one after another. Failures are
 * logged rather than thrown, so nothing reaches the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.GameLifecycle.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure
{
    public class ArchivedGamesCleaner
    {
        private readonly ILogger<ArchivedGamesCleaner> _logger;
        private readonly IGameDataManager _gameDataManager;
        private readonly IGameLifecycleManager _gameLifecycleManager;

        public ArchivedGamesCleaner(ILogger<ArchivedGamesCleaner> logger,
            IGameDataManager gameDataManager,
            IGameLifecycleManager gameLifecycleManager)
        {
            _logger = logger;
            _gameLifecycleManager = gameLifecycleManager;
            _gameDataManager = gameDataManager;
        }

        public void Clean()
        {
            Task.Run(async () =>
            {
                try
                {
                    var archivedGames = _gameDataManager.GetArchivedGames();

                    _logger.LogInformation("Archived Games clean started. There are [{length}] archived games.", archivedGames.Length);

                    foreach (var game in archivedGames)
                    {
                        try
                        {
                            // A game with no archive time gets a warning and is skipped, which
                            // leaves it in place.
                            if (!game.ArchivedTime.HasValue)
                            {
                                // should not get here, but...
                                _logger.LogWarning("[{fixtureId}] Game without ArchivedTime property returned for archived games cleaner.", game.FixtureId);
                                continue;
                            }

                            _logger.LogInformation("[{fixtureId}] Deleting archived game. Game was archived on [{date}]", game.FixtureId, game.ArchivedTime.Value);

                            // Each deletion gets its own five-second token, so a slow game does
                            // not use up the next one's time. If DeleteGameAsync throws on that
                            // timeout, the per-game catch logs the error and the loop moves on.
                            using (var cancellationSource = new CancellationTokenSource(TimeSpan.FromSeconds(5)))
                            {
                                // A new Guid is created for every deletion, so no two deletions
                                // share a correlation id.
                                var context = new GameLifecycleContext
                                {
                                    FixtureId = game.FixtureId,
                                    CorrelationId = Guid.NewGuid()
                                };
                                await _gameLifecycleManager.DeleteGameAsync(context, cancellationSource.Token);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Because errors are caught per game, one failed deletion does not
                            // stop the rest of the list.
                            _logger.LogError(ex, "[{fixtureId}] Cannot delete archived game.", game.FixtureId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached when GetArchivedGames or the count log throws; errors from a single
                    // game are handled inside the loop.
                    _logger.LogError(ex, "Archived Games clean failed.");
                }
            });
        }
    }
}
