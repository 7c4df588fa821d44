/*
 * Contract for local games keyed by fixture id: list all, fetch by id or by predicate, store and
 * delete, plus a GameUpdated event that callers can subscribe to.
 */
using System;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames
{
    public interface ILocalGameRepository
    {
        event EventHandler<LocalGameArgs> GameUpdated;

        LocalGame[] GetAll();
        LocalGame Get(string fixtureId);
        LocalGame Get(Func<LocalGame, bool> predicate);
        void Store(LocalGame localGame);
        void Delete(string fixtureId);
    }
}
