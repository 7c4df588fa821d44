/*
 * Orders game actions by GameTime.CompareTo, placing null before any action. Default is a shared
 * instance. Compare is reachable only through the IComparer interface.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Domain;

internal class GameActionHistoricalOrderComparer : IComparer<GameAction>
{
    public static readonly IComparer<GameAction> Default = new GameActionHistoricalOrderComparer();

    int IComparer<GameAction>.Compare(GameAction x, GameAction y)
    {
        if (ReferenceEquals(x, y))
        {
            return 0;
        }

        if (x == null)
        {
            return -1;
        }

        if (y == null)
        {
            return 1;
        }

        return x.GameTime.CompareTo(y.GameTime);
    }
}
