using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event that is triggered when a phase setup is deleted.</summary>
    [DataContract]
    public class PhaseSetupDeletedEvent : GameActionDeletedEvent
    {
    }
}
