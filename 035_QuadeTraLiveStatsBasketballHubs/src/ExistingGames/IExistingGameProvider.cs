/*
 * Contract for per-fixture game handling. Every member takes a fixture ID except ResetGames, and
 * SetLocalData receives an action that modifies the LocalData object.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.LocalStorage;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;

public interface IExistingGameProvider
{
    void ResetGames();
    bool IsRemoteGame(string fixtureId);
    void SetDisplayNamesFormat(string fixtureId, NamesFormat format);
    void SetLocalData(string fixtureId, Action<LocalData> update);
}
