using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when the statistician switches the teams' attack directions by hand in a phase.</summary>
    [DataContract]
    public class TeamsAttackDirectionManuallyUpdatedEvent : TeamsAttackDirectionUpdatedEvent
    {
        [DataMember(Name = "phase")]
        public Phase Phase { get; set; }
    }
}
