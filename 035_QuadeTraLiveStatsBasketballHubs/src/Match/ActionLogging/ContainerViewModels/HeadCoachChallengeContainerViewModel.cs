/*
 * Wraps a single head coach challenge action. Setting the property links the action back to this
 * container, and the game time and master action both come from that action. The container counts
 * as complete once the challenge has a non-null outcome.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public sealed class HeadCoachChallengeContainerViewModel : GameActionContainerViewModel
{
    private HeadCoachChallengeViewModel? _headCoachChallenge;
    
    [DataMember(IsRequired = true, Name = "headCoachChallenge")]
    public HeadCoachChallengeViewModel? HeadCoachChallenge
    {
        get => _headCoachChallenge;
        set => SetMemberAction(out _headCoachChallenge, value);
    }

    public override ContainerType Type => ContainerType.HeadCoachChallenge;

    /// <summary>
    /// Complete once the challenge has an outcome.
    /// </summary>
    public override bool IsComplete => _headCoachChallenge?.Outcome != null;
    
    public override InGameTimeViewModel? GameTime => HeadCoachChallenge?.InGameTime;

    protected override int GetMasterActionId()
    {
        // Returns 0 while no challenge is held.
        return HeadCoachChallenge?.Id ?? 0;
    }
    
    internal override IEnumerable<ActionViewModel> GetActions()
    {
        // Yields zero or one action.
        if (_headCoachChallenge is not null)
        {
            yield return _headCoachChallenge;
        }
    }

    internal override ActionViewModel? GetMasterAction()
    {
        return HeadCoachChallenge;
    }

    internal override bool RemoveAction(ActionViewModel action)
    {
        // Matches by reference, not equality. The field is cleared directly, without going through
        // the setter, so the removed action keeps its Container reference.
        if (!ReferenceEquals(_headCoachChallenge, action))
        {
            return false;
        }

        _headCoachChallenge = null;

        return true;
    }
}
