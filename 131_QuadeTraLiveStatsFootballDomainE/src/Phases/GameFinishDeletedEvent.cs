using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when an action game finish end event has been marked as deleted.</summary>
    [DataContract]
    public class GameFinishDeletedEvent : GameActionDeletedEvent
    {
    }
}
