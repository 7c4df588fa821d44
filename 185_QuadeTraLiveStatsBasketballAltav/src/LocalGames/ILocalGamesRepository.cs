/*
 * Contract for listing, reading, storing and removing locally kept games, looked up by fixture id.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames
{
    public interface ILocalGamesRepository
    {
        LocalGame[] GetAllGames();

        LocalGame GetGame(string fixtureId);

        void StoreGame(LocalGame game);

        void RemoveGame(string fixtureId);
    }
}
