/*
 * Describes the start of a phase. Only the phase is required, and the class is sealed.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public sealed class PhaseStartContainer : ActionContainer
{
    [DataMember(IsRequired = false, Name = "start")]
    public PhaseStart Start { get; set; }
    
    /// <summary>
    /// Nullable, so it can stay null until a start is recorded.
    /// </summary>
    [DataMember(IsRequired = false, Name = "startTimeUtc")]
    public DateTime? StartTimeUtc { get; set; }
    
    [DataMember(IsRequired = true, Name = "phase")]
    public Phase Phase { get; set; }
}
