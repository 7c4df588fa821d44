/*
 * Loads a stored local game by fixture id and returns its pre-game setup only when that game
 * records setup data version "v2". A missing game or any other version yields null. The virtual
 * overload that takes a game lets subclasses handle other versions.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using pre = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;

public class SetupDataProvider : ISetupDataProvider
{
    protected readonly ILocalGameRepository LocalGameRepository;

    public SetupDataProvider(ILocalGameRepository localGameRepository)
    {
        LocalGameRepository = localGameRepository;
    }

    public pre.GameSetup Get(string fixtureId)
    {
        var localGame = LocalGameRepository.Get(fixtureId);
        if (localGame != null)
        {
            return Get(localGame);
        }
        return null;
    }

    public virtual pre.GameSetup Get(LiveStats.LocalStorage.LocalGames.LocalGame localGame)
    {

        pre.GameSetup result = null;

        // The comparison is exact, so a null game, a null version or "V2" all return null.
        if (localGame?.SetupDataVersion == "v2")
        {
            result = localGame.GetSetupData<pre.GameSetup>();
        }

        return result;
    }

}
