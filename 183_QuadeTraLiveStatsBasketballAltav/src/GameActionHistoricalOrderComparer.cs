/*
 * Sorts game actions by GameTime.CompareTo (period first, then the larger clock value first), and
 * a null sorts before any action.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    class GameActionHistoricalOrderComparer : IComparer<GameAction>
    {
        public static readonly IComparer<GameAction> Default = new GameActionHistoricalOrderComparer();

        /// <summary>
        /// Reached only through the IComparer interface, for example via Default.
        /// </summary>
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
}
