/*
 * Shared base for the post-game edit strategies. It holds the licensing client and game data
 * manager for subclasses and provides the license check that each shown strategy calls first in
 * both operations.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames.PostGameEditStrategies
{
    public abstract class PostGameEditsHandlingStrategyBase : IPostGameEditsHandlingStrategy
    {
        protected readonly ILicensingClient LicenseClient;
        protected readonly IGameDataManager GameDataManager;

        protected PostGameEditsHandlingStrategyBase(ILicensingClient licenseClient, IGameDataManager gameDataManager)
        {
            LicenseClient = licenseClient;
            GameDataManager = gameDataManager;
        }

        /// <summary>
        /// Fetches the game from remote storage and imports it locally for post game edits
        /// </summary>
        public abstract Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId);

        /// <summary>
        /// Submits post game edits to remote server
        /// </summary>
        public abstract Task SubmitPostGameEdits(string fixtureId);

        /// <summary>
        /// Reads the active license details through the game data manager and throws a hub failure
        /// when its options do not permit post-game edits, stopping the caller before any remote or
        /// local change.
        /// </summary>
        protected void CheckIfPostGameEditsAreAllowed()
        {
            if (false == GameDataManager.GetActiveLicenseDetails(LicenseClient, false).LicenseOptions.AllowPostGameEdits)
            {
                throw HubHelper.Failure(Resources.Active_license_does_not_allow_post_game_edits);
            }
        }
    }
}
