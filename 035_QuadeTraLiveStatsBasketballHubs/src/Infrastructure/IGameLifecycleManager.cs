/*
 * Declares the game lifecycle operations keyed by fixture id: opening a game, or opening it for
 * edits, checking either open state, fetching prematch data, sending commands, and closing or
 * deleting a game. A new game can also be downloaded and opened by stream key, and a stream key
 * can be checked for an existing game. The interface inherits the in-venue feed state and prematch
 * tests runner contracts, so one implementation carries all three roles. The async members take a
 * correlation id and a cancellation token, except close and delete, which take a
 * GameLifecycleContext instead.
 */
using QuadeTra.LiveStats.Basketball.Prematch.Models;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.Basketball.Hubs.Infrastructure
{
    public interface IGameLifecycleManager : IInVenueFeedStateService, IPreMatchTestsRunnerHandler
    {
        Task OpenGameForEditsAsync(string fixtureId, Guid correlationId, CancellationToken cancellationToken);

        Task OpenGameAsync(string fixtureId, Guid correlationId, CancellationToken cancellationToken);

        bool GameOpenedForEdits(string fixtureId);

        Task SendCommand(Command command);

        bool IsGameOpened(string fixtureId);

        Task<PrematchData> GetPrematchDataAsync(string fixtureId, Guid correlationId, CancellationToken cancellationToken);

        Task<string> DownloadAndOpenNewGameAsync(string streamKey, Guid correlationId, CancellationToken cancellationToken);

        Task<GameExistsResultViewModel> CheckGameExists(string streamKey, Guid correlationId, CancellationToken cancellationToken);

        Task CloseGameAsync(GameLifecycleContext context, CancellationToken cancellationToken);

        Task DeleteGameAsync(GameLifecycleContext context, CancellationToken cancellationToken);
    }
}
