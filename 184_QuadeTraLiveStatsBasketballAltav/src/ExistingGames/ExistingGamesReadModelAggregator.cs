using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.ExistingGames
{
    /// <summary>
    /// The existing-games list as stored locally: keeps each game's display-name format with the
    /// local game, where opening the game reads it back.
    /// </summary>
    public class ExistingGamesReadModelAggregator
    {
        private readonly ILocalGamesRepository localGamesRepository;

        public ExistingGamesReadModelAggregator(ILocalGamesRepository localGamesRepository)
        {
            this.localGamesRepository = localGamesRepository;
        }

        public void SetDisplayNamesFormat(string fixtureId, NamesFormat format)
        {
            var game = localGamesRepository.GetGame(fixtureId);
            if (game == null)
            {
                return;
            }

            game.UiNamesFormat = format;
            localGamesRepository.StoreGame(game);
        }
    }
}
