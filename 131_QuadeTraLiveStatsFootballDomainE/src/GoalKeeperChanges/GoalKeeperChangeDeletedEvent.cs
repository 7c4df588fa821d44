using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges
{
    /// <summary>
    /// The goal keeper change deleted event.
    /// </summary>
    [DataContract]
    public class GoalKeeperChangeDeletedEvent : GameActionDeletedEvent
    { }
}
