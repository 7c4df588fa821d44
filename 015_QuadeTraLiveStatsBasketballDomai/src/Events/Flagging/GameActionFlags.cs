/*
 * Immutable pairing of one game action id with the flags it carries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Flagging
{
    public class GameActionFlags
    {
        public int GameActionId { get; }
        public IReadOnlyCollection<GameActionFlag> Flags { get; }

        public GameActionFlags(int gameActionId, IEnumerable<GameActionFlag> flags)
        {
            GameActionId = gameActionId;
            // The flags are copied into an array, so later changes to the caller's sequence don't
            // show here. A null argument becomes an empty collection.
            Flags = new ReadOnlyCollection<GameActionFlag>(flags?.ToArray() ?? new GameActionFlag[] {});
        }
    }
}
