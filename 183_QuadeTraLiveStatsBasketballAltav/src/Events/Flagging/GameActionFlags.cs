/*
 * Lists the flags set on one game action.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Flagging
{
    public class GameActionFlags
    {
        public int GameActionId { get; }

        public IReadOnlyCollection<GameActionFlag> Flags { get; }

        public GameActionFlags(int gameActionId, IEnumerable<GameActionFlag> flags)
        {
            GameActionId = gameActionId;
            // A null flag sequence becomes an empty collection. ToArray copies the input once, so
            // later changes to the caller's sequence do not reach Flags.
            Flags = new ReadOnlyCollection<GameActionFlag>((flags ?? new GameActionFlag[0]).ToArray());
        }
    }
}
