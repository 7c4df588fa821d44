/*
 * Records a team timeout with its subtype. The constructor leaves the blood rule and call review
 * flags false, and WrapInContainer returns a new timeout container on each call.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;

[DataContract]
public class TimeOutViewModel : ActionViewModel, IContainerMasterAction
{
    [DataMember(IsRequired = true, Name = "subtype")]
    public TimeOutSubtype Subtype { get; set; }

    [DataMember(IsRequired = true, Name = "isBloodRule")]
    public bool IsBloodRule { get; set; }

    [DataMember(IsRequired = true, Name = "isCallReview")]
    public bool IsCallReview { get; set; }

    public TimeOutViewModel(int timeoutId, InGameTimeViewModel inGameTimeViewModel, TimeOutSubtype timeoutType, TeamIdDto teamId) :
        base(timeoutId, inGameTimeViewModel)
    {
        TeamId = teamId;
        Subtype = timeoutType;
    }

    public GameActionContainerViewModel WrapInContainer()
    {
        return new TimeOutContainerViewModel { TimeOut = this };
    }
}
