/*
 * Holds one jump ball situation action together with a resolution request. The request describes
 * how the situation resolves: no resolution, a rebound by a team, or a turnover with a steal by
 * the opponent. The constructor assigns the situation and a default request with no resolution.
 * SetResolutionRequest can later replace that request from a player request.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public class JumpBallSituationContainerViewModel : GameActionContainerViewModel
{
    private JumpBallSituationViewModel? _jumpBallSituation;
    
    [DataMember(IsRequired = true, Name = "jumpBallSituation")]
    public JumpBallSituationViewModel? JumpBallSituation => _jumpBallSituation;

    public override ContainerType Type => ContainerType.JumpBallSituation;

    public override InGameTimeViewModel? GameTime => _jumpBallSituation?.InGameTime;

    protected override int GetMasterActionId()
    {
        return JumpBallSituation?.Id ?? 0;
    }

    internal override ActionViewModel? GetMasterAction()
    {
        return JumpBallSituation;
    }

    [DataMember(IsRequired = true, Name = "resolutionRequest")]
    public JumpBallSituationResolutionRequest ResolutionRequest { get; private set; }

    /// <summary>
    /// Complete as soon as a situation is held, whatever the resolution request is.
    /// </summary>
    public override bool IsComplete => _jumpBallSituation != null;

    internal override IEnumerable<ActionViewModel> GetActions()
    {
        if (_jumpBallSituation is not null)
        {
            yield return _jumpBallSituation;
        }
    }

    /// <summary>
    /// Matches by reference and clears the field without resetting the action's Container.
    /// </summary>
    internal override bool RemoveAction(ActionViewModel action)
    {
        if (!ReferenceEquals(_jumpBallSituation, action))
        {
            return false;
        }

        _jumpBallSituation = null;

        return true;
    }

    public JumpBallSituationContainerViewModel(JumpBallSituationViewModel jumpBallSituation)
    {
        SetMemberAction(out _jumpBallSituation, jumpBallSituation);
        // Ensures that ResolutionRequest is a non-null "None" request right after construction.
        SetResolutionRequest(null);
    }

    public void SetResolutionRequest(JumpBallSituationResolutionPlayerRequestDto? playersRequest)
    {
        // Resets to None on every call. A rebound team takes precedence over a turnover team: if
        // both are specified, a rebound request is built. If neither is specified, or the request
        // is null, the result stays None.
        ResolutionRequest = new JumpBallSituationResolutionRequest();
        if (playersRequest != null)
        {
            if (playersRequest.ReboundTeamId != TeamIdDto.Unspecified)
            {
                ResolutionRequest = new JumpBallSituationResolutionWithReboundRequest(playersRequest.ReboundTeamId);
            }
            else if (playersRequest.TurnoverTeamId != TeamIdDto.Unspecified)
            {
                ResolutionRequest = new JumpBallSituationResolutionWithTurnoverRequest(playersRequest.TurnoverTeamId);
            }
        }
    }
}

/// <summary>
/// The KnownType attributes let the data contract serializer accept the derived request types
/// wherever this base type is declared.
/// </summary>
[DataContract]
[KnownType(typeof(JumpBallSituationResolutionWithTurnoverRequest))]
[KnownType(typeof(JumpBallSituationResolutionWithReboundRequest))]
public class JumpBallSituationResolutionRequest
{
    [DataMember(IsRequired = true, Name = "resolutionType")]
    public virtual JumpBallSituationResolutionType ResolutionType => JumpBallSituationResolutionType.None;
}

[DataContract]
public class JumpBallSituationResolutionWithReboundRequest : JumpBallSituationResolutionRequest
{
    public override JumpBallSituationResolutionType ResolutionType => JumpBallSituationResolutionType.Rebound;

    [DataMember(IsRequired = true, Name = "reboundTeam")]
    public TeamIdDto ReboundTeam { get; }

    public JumpBallSituationResolutionWithReboundRequest(TeamIdDto reboundTeam)
    {
        ReboundTeam = reboundTeam;
    }
}

[DataContract]
public class JumpBallSituationResolutionWithTurnoverRequest : JumpBallSituationResolutionRequest
{
    public override JumpBallSituationResolutionType ResolutionType => JumpBallSituationResolutionType.TurnoverWithSteal;

    [DataMember(IsRequired = true, Name = "turnoverTeam")]
    public TeamIdDto TurnoverTeam { get; }

    [DataMember(IsRequired = true, Name = "stealTeam")]
    public TeamIdDto StealTeam => TurnoverTeam.Opponent();

    public JumpBallSituationResolutionWithTurnoverRequest(TeamIdDto turnoverTeam)
    {
        TurnoverTeam = turnoverTeam;
    }
}
