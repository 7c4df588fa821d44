/*
 * Implements IExistingGamesNotifier by rebuilding the full list of local games and pushing it to
 * ExistingGamesHub clients. Each notification reads every game from ILocalGameRepository, converts
 * it with Translate and sets IsGameSupported from the environment configuration. It then sends the
 * whole array rather than only what changed.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames.Models;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Microsoft.AspNetCore.SignalR;
using QuadeTra.eScoresheet.Volleyball.Hubs.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.ExistingGames
{
    public class ExistingGamesHubBroadcaster : HubBroadcaster<ExistingGamesHub, IExistingGamesHubClient>, IExistingGamesNotifier
    {
        private readonly ILocalGameRepository _localGameRepository;
        private readonly ILiveStatsEnvironment _environment;

        public ExistingGamesHubBroadcaster(
            IHubContext<ExistingGamesHub, IExistingGamesHubClient> context,
            ILocalGameRepository localGameRepository,
            ILiveStatsEnvironment environment)
            : base(context) {
            _localGameRepository =  localGameRepository;
            _environment = environment;
        }

        public void NotifyGamesUpdated()
        {
            // ToArray runs the lazy UpdateIsSupported before the send, so the flags are already
            // set on the objects clients receive.
            var games = _localGameRepository.GetAll()
                .Translate()
                .UpdateIsSupported(_environment.Configuration)
                .ToArray();
            CallOnClients(client => client.OnExistingGamesUpdated(games));
        }
    }
}
