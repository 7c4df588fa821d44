/*
 * Reads a fixture's game setup from its stored LocalGame, deserializing it into the V2 GameSetup
 * model with the shared read settings. A missing game, or one whose SetupDataVersion is anything
 * but exactly "v2", yields null; Get(string) hands the found game to the virtual Get(LocalGame).
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Providers
{
    public class SetupDataProvider : ISetupDataProvider
    {
        protected readonly ILocalGameRepository LocalGameRepository;

        public SetupDataProvider(ILocalGameRepository localGameRepository)
        {
            LocalGameRepository = localGameRepository;
        }

        public GameSetup Get(string fixtureId)
        {
            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame != null)
            {
                return Get(localGame);
            }
            return null;
        }

        public virtual GameSetup Get(LocalGame localGame)
        {
            return localGame?.SetupDataVersion == "v2"
                ? localGame.GetSetupData<GameSetup>(GameSetupSerializerSettings.Read) 
                : null;
        }
    }
}
