/*
 * A single flagging rule that marks containers starting from a given container, using the match
 * context and a shared set of updated container ids.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;

public interface IFlag
{
    void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds);
}
