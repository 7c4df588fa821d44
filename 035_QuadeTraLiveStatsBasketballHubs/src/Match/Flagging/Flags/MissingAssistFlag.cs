/*
 * Flags each action of a shot container whose shot is a successful alley-oop or alley-oop dunk
 * with no assist recorded. Shot containers from the changed one onward are flattened into their
 * actions. Each action is judged on its own container, and the flag text names the shot subtype.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;

public sealed class MissingAssistFlag : FlagBase, IFlag
{
    private readonly FieldGoalSubtype[] _shotTypesThatNeedAssist = 
    {
        FieldGoalSubtype.AlleyOop,
        FieldGoalSubtype.AlleyOopDunk
    };
    
    public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
    {
        var actions = matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id)
            .OfType<ShotContainerViewModel>()
            .SelectMany(c => c.GetActions());
        
        foreach (var action in actions)
        {
            var (shouldBeFlagged, shotType) = ShouldFlag(action.Container);
            // The text is built whether or not the flag applies, so ToggleActionFlags gets it both
            // when setting and when clearing.
            var flagText = FlagViewModel.MissingAssist(shotType);
            
            ToggleActionFlags(action, shouldBeFlagged, flagText, updatedContainerIds);
        }
    }
    
    /// <summary>
    /// A null Shot makes the subtype test false, so the action is not flagged. Example: a made
    /// AlleyOopDunk with Assist null gives (true, AlleyOopDunk), and a missed one gives false.
    /// </summary>
    private (bool, FieldGoalSubtype?) ShouldFlag(ActionContainerViewModel? flagsChangedFrom) 
        => flagsChangedFrom is ShotContainerViewModel shotContainerViewModel
               ? (shotContainerViewModel.Shot?.Subtype.In(_shotTypesThatNeedAssist) == true 
                      && shotContainerViewModel.Assist == null 
                      && shotContainerViewModel.Shot?.Succeeded == true, shotContainerViewModel.Shot?.Subtype) 
               : (false, FieldGoalSubtype.None);
}
