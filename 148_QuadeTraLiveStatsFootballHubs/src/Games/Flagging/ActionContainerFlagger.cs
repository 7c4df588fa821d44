/*
 * Runs each injected flagger in turn against the same game context and merges the container ids
 * they report into one set, so an id reported by several flaggers appears once in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public sealed class ActionContainerFlagger : IActionContainerFlagger
    {
        private readonly List<IActionContainerFlagger> _flaggers;

        public ActionContainerFlagger(IEnumerable<IActionContainerFlagger> flaggers)
        {
            _flaggers = flaggers.ToList();
        }

        public ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var updatedContainerIds = new HashSet<int>();
            foreach (var f in _flaggers)
            {
                // An exception from one flagger drops only that flagger's ids; the remaining
                // flaggers still run and their ids are still returned.
                try
                {
                    updatedContainerIds.UnionWith(f.UpdateContainerFlags(gameContext));
                }
                catch (Exception)
                {
                }
            }

            return updatedContainerIds;
        }
    }
}
