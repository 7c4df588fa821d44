/*
 * Records a jump ball situation and its reason. It can act as the master action of a jump ball
 * situation container, which WrapInContainer builds anew from this instance on each call.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;

[DataContract]
public class JumpBallSituationViewModel : ActionViewModel, IContainerMasterAction
{
    [DataMember(IsRequired = true, Name = "reason")]
    public JumpBallSituationReason Reason { get; set; }

    public JumpBallSituationViewModel(int jumpBallId, InGameTimeViewModel inGameTimeViewModel, JumpBallSituationReason reason) : base(jumpBallId,
        inGameTimeViewModel)
    {
        Reason = reason;
    }

    public GameActionContainerViewModel WrapInContainer()
    {
        return new JumpBallSituationContainerViewModel(this);
    }
}
