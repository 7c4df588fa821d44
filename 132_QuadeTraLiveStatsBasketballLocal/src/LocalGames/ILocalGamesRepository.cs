/*
 * Declares storage of local games by fixture id, including listing, removal and moving games into
 * and out of an archive.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames
{
    public interface ILocalGamesRepository
    {
        LocalGame[] GetAllGames();
        LocalGame[] GetArchivedGames();
        LocalGame[] GetNonArchivedGames();
        LocalGame GetGame(string fixtureId);

        void StoreGame(LocalGame game);

        void RemoveGame(string fixtureId);

        void ArchiveGame(string fixtureId);
        void RestoreGameFromArchive(string fixtureId);
    }
}
