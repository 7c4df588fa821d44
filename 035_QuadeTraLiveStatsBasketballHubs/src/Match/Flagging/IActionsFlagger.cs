using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;

/// <summary>
/// Re-checks action validity flags. Both methods return the ids of the containers whose flags were
/// touched.
/// </summary>
public interface IActionsFlagger
{
    /// <summary>
    /// Re-validates each action in action list based on list of checks. If an action can't qualify for the list of checks, than
    /// action gets marked invalid.
    /// </summary>
    /// <returns>Returns set of actions that have been touched.</returns>
    HashSet<int> ReFlagActions(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext);

    /// <summary>
    /// Validates sequence of substitutions by comparing them to set of starters.
    /// </summary>
    /// <returns>Returns set of substitutions that have been touched.</returns>
    HashSet<int> ReFlagSubstitutions(MatchContext matchContext);
}

public interface IFlagsCounter
{
    /// <summary>
    /// includeIncompleteActions decides whether incomplete actions are counted as well.
    /// </summary>
    int GetFlagCount(string fixtureId, bool includeIncompleteActions);
}
