/*
 * Base for containers that hold action view models. Subclasses supply the held actions, removal by
 * reference and the master action. Emptiness and flags are both derived from GetActions, so they
 * follow whatever a subclass yields. SetMemberAction stores an action and points its Container
 * back at this container.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public abstract class GameActionContainerViewModel : ActionContainerViewModel
{
    internal abstract IEnumerable<ActionViewModel> GetActions();

    internal abstract bool RemoveAction(ActionViewModel action);
    
    internal abstract ActionViewModel? GetMasterAction();

    internal virtual bool IsEmpty()
    {
        return GetActions().Any() == false;
    }
    
    /// <summary>
    /// Writes the backing field first, then sets the back-reference. A null value clears the field
    /// but leaves the previously held action's Container unchanged.
    /// </summary>
    protected void SetMemberAction<TActionViewModel>(out TActionViewModel member, TActionViewModel value) where TActionViewModel: ActionViewModel
    {
        member = value;
        if (member != null)
        {
            member.Container = this;
        }
    }
    
    /// <summary>
    /// Default for containers that do not affect possession: no action and TeamIdDto.Unspecified.
    /// </summary>
    public virtual (ActionViewModel? action, TeamIdDto team) GetActionAndBallPossession(IPossessionChangingActionContainer currentContainer)
    {
        return (null, TeamIdDto.Unspecified);
    }

    protected override FlagViewModel[] GetFlags()
    {
        // Flags are merged across all actions and keyed by Message, keeping the first. For
        // example, two actions that both raise the same message produce one flag.
        return GetActions()
            .Where(a => a.Flags != null)
            .SelectMany(a => a.Flags!)
            .GroupBy(f => f.Message) // Deduplicate same flags across multiple actions
            .Select(f => f.First())
            .ToArray();
    }
}
