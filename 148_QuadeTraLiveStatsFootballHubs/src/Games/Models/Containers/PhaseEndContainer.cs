/*
 * Describes the end of a phase. Only the phase itself is required.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class PhaseEndContainer : ActionContainer
{
    /// <summary>
    /// The end action and the confirm action are separate, each with its own optional UTC
    /// timestamp. A container can therefore show an ended phase that is not yet confirmed.
    /// </summary>
    [DataMember(IsRequired = false, Name = "end")]
    public PhaseEnd End { get; set; }
    
    [DataMember(IsRequired = false, Name = "confirm")]
    public PhaseConfirm Confirm { get; set; }
    
    [DataMember(IsRequired = false, Name = "endTimeUtc")]
    public DateTime? EndTimeUtc { get; set; }
    
    [DataMember(IsRequired = false, Name = "confirmTimeUtc")]
    public DateTime? ConfirmTimeUtc { get; set; }
    
    [DataMember(IsRequired = true, Name = "phase")]
    public Phase Phase { get; set; }
}
