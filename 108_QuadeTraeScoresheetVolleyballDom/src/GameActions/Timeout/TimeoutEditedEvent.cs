/*
 * Edit event that carries the replacement timeout container. The user flag goes to
 * ActionEditedEventBase through its protected constructor.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Timeout;

[DataContract]
public class TimeoutEditedEvent : ActionEditedEventBase
{
    [DataMember(Name = "timeout")]
    public TimeoutContainer Timeout { get; set; }

    public TimeoutEditedEvent()
    {
    }

    public TimeoutEditedEvent(TimeoutContainer timeout, bool isUserFlagged) : base(isUserFlagged)
    {
        Timeout = timeout;
    }
}
