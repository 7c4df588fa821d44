using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;

/// <summary>
/// Represents the base class for flags in the match flagging system.
/// </summary>
public abstract class FlagBase
{
    /// <summary>
    /// Toggles the specified flag for the given action, based on the shouldFlag parameter indicating whether the action should be flagged or not.
    /// If the action is flagged with the specified flag, it will be unflagged if shouldFlag is false. If the action is not flagged with the specified flag, it will be flagged if shouldFlag is true.
    /// The modifiedContainers set will be updated accordingly to keep track of modified containers.
    /// </summary>
    /// <param name="action">The action view model.</param>
    /// <param name="shouldFlag">Indicates whether the action should be flagged or not.</param>
    /// <param name="flag">The flag to toggle.</param>
    /// <param name="modifiedContainers">The set of modified containers.</param>
    protected static void ToggleActionFlags(
        ActionViewModel? action,
        bool shouldFlag,
        FlagViewModel flag,
        ISet<int> modifiedContainers
    )
    {
        // A null action or null Flags counts as not flagged.
        bool isFlagged = action?.Flags?.Any((f) => f.Type == flag.Type) == true;

        // If the state already matches, nothing changes, so the container is not marked as
        // modified.
        if (isFlagged && shouldFlag || !isFlagged && !shouldFlag)
        {
            return;
        }

        // Every existing flag of this type is removed before at most one is added back, so
        // repeated calls never leave duplicates.
        var flags = action?.Flags?.Where((f) => f.Type != flag.Type).ToArray() ?? [];

        if (shouldFlag)
        {
            flags = flags.Append(flag).ToArray();
        }

        // Reaching here with a null action would need shouldFlag true, because false with no flags
        // already returned above; callers must pass a non-null action when asking for a flag.
        action!.Flags = flags;

        modifiedContainers.Add(action.Container.Id);
    }

    /// <summary>
    /// Sets the specified flags of the specified type for the given action.
    /// The modifiedContainers set will be updated accordingly to keep track of modified containers.
    /// </summary>
    /// <param name="action">The action view model.</param>
    /// <param name="flagType">The type of flags to set.</param>
    /// <param name="flags">The flags to set.</param>
    /// <param name="modifiedContainers">The set of modified containers.</param>
    protected static void SetActionFlagsOfType(
        ActionViewModel? action,
        GameActionFlagDto flagType,
        IEnumerable<FlagViewModel> flags,
        ISet<int> modifiedContainers
    )
    {
        var newFlags = flags.ToArray();

        var currentOtherFlags = action?.Flags?.Where((f) => f.Type != flagType).ToArray() ?? [];
        var currentSpecifiedFlags = action?.Flags?.Where((f) => f.Type == flagType).ToArray() ?? [];

        // Order counts in this comparison: the same flags in a different order are treated as a
        // change and rewritten.
        if (currentSpecifiedFlags.Length == newFlags.Length &&
            currentSpecifiedFlags.Zip(newFlags, (a, b) => a.Type == b.Type && a.Message == b.Message).All((x) => x))
        {
            return;
        }

        action!.Flags = currentOtherFlags.Concat(newFlags).ToArray();

        modifiedContainers.Add(action.Container.Id);
    }
}
