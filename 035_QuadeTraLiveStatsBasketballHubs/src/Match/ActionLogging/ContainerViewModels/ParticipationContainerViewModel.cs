/*
 * Holds one participation action along with the participant ids of each team after it. The
 * container counts as complete once the participation is confirmed. The game time is fixed at
 * construction, and the master action and id come from the participation.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Participation;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public sealed class ParticipationContainerViewModel : GameActionContainerViewModel
{
    private ParticipationViewModel? _participation;
    
    [DataMember(IsRequired = true, Name = "participation")]
    public ParticipationViewModel? Participation
    {
        get => _participation;
        set => SetMemberAction(out _participation, value);
    }
    
    [DataMember(IsRequired = true, Name = "team1TotalParticipantsAfter")]
    public long[] Team1TotalParticipantsAfter { get; set; } = Array.Empty<long>();
    
    [DataMember(IsRequired = true, Name = "team2TotalParticipantsAfter")]
    public long[] Team2TotalParticipantsAfter { get; set; } = Array.Empty<long>();

    public override InGameTimeViewModel? GameTime { get; }
    
    /// <summary>
    /// False while no participation is held.
    /// </summary>
    public override bool IsComplete => _participation?.IsConfirmed ?? false;
    
    public override ContainerType Type => ContainerType.Participation;

    internal ParticipationContainerViewModel(InGameTimeViewModel? gameTime)
    {
        GameTime = gameTime;
    }

    protected override int GetMasterActionId()
    {
        return Participation?.Id ?? 0;
    }

    internal override IEnumerable<ActionViewModel> GetActions()
    {
        if (_participation is not null) yield return _participation;
    }

    /// <summary>
    /// Matches by reference and clears the field without resetting the action's Container.
    /// </summary>
    internal override bool RemoveAction(ActionViewModel action)
    {
        if (!ReferenceEquals(_participation, action))
        {
            return false;
        }
        
        _participation = null;

        return true;
    }

    internal override ActionViewModel? GetMasterAction()
    {
        // Yields the participation itself, or null when there is none.
        return GetActions().FirstOrDefault();
    }
}
