using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event that is triggered when an game period such as first half finished in automatic timer mode.</summary> 
    [DataContract]
    public class PhaseConfirmedEvent : PhaseActionEvent
    {
    }
}
