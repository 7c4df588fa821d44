/*
 * Shared base for flaggers that each own one ActionContainerFlag. A subclass supplies the flag and
 * the update pass, then uses these helpers to add, remove or replace that flag on a container.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public abstract class ActionContainerFlaggerBase : IActionContainerFlagger
    {
        protected abstract ActionContainerFlag ContainerFlag { get; }

        public abstract ICollection<int> UpdateContainerFlags(GameContext gameContext);

        protected bool OverwriteFlagContainer(ActionContainer container, IEnumerable<FlagMessage> messages)
        {
            // Removing first means the given messages replace whatever this flag carried, rather
            // than adding to it.
            var removedFlags = container.RemoveFlag(ContainerFlag);
            var addedFlags = container.AddFlag(messages);
            // True when the removed and added messages differ in count or content, as judged by
            // Contains, so re-adding the same messages reports no change.
            return addedFlags.Length != removedFlags.Length || removedFlags.Any(r => !addedFlags.Contains(r));
        }
        
        protected FlagMessage[] UnFlagContainer(ActionContainer container)
        {
            return container.RemoveFlag(ContainerFlag);
        }

        protected bool FlagContainer(ActionContainer container)
        {
            return container.AddFlag(GetFlagMessage());
        }

        protected FlagMessage GetFlagMessage()
        {
            return new(ContainerFlag, null);
        }
    }
}
