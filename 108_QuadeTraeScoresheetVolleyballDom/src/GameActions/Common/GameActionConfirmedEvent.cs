/*
 * Event recording that a game action of a given ActionType was confirmed. It implements
 * IGameProceedEvent by forwarding the interface's time, sequence number and metadata to the
 * inherited VolleyballEvent members.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

[DataContract]
public class GameActionConfirmedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "actionType")]
    public ActionType ActionType { get; set; }

    public GameActionConfirmedEvent()
    {
    }

    public GameActionConfirmedEvent(ActionType actionType)
    {
        ActionType = actionType;
    }

    /// <summary>
    /// Explicit implementation, reachable only through an IGameProceedEvent reference.
    /// </summary>
    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
