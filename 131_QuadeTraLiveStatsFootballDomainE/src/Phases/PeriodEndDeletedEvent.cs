using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when an game phase end event has been marked as deleted.</summary>
    [DataContract]
    public class PeriodEndDeletedEvent : GameActionDeletedEvent
    {
    }
}
