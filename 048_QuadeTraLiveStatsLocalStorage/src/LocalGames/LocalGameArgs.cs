/*
 * Event arguments that carry a fixture id and its LocalGame; unlike the other argument types, both
 * properties can be reassigned after construction.
 */
using EventArgs = System.EventArgs;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames;

public sealed class LocalGameArgs : EventArgs
{
    public LocalGameArgs(string fixtureId, LocalGame localGame)
    {
        FixtureId = fixtureId;
        LocalGame = localGame;
    }

    public string FixtureId { get; set; }

    public LocalGame LocalGame { get; set; }
}
