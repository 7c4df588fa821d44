/*
 * Insert event for timeouts. It adds a timeout container to the anchor action Guid, set number and
 * user flag held by ActionInsertedEventBase.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Timeout;

[DataContract]
public class TimeoutInsertedEvent : ActionInsertedEventBase
{
    [DataMember(Name = "timeout")]
    public TimeoutContainer Timeout { get; set; }

    public TimeoutInsertedEvent()
    {
    }

    /// <summary>
    /// The timeout comes before gamesetNumber here, unlike the base's order, so positional callers
    /// must follow this signature.
    /// </summary>
    public TimeoutInsertedEvent(Guid afterActionId, TimeoutContainer timeout, int gamesetNumber,
        bool isUserFlagged) : base(afterActionId, gamesetNumber, isUserFlagged)
    {
        Timeout = timeout;
    }
}
