/*
 * Describes the setup of a phase. Only the phase is required, and the class is sealed.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public sealed class PhaseSetupContainer : ActionContainer
{
    [DataMember(IsRequired = false, Name = "setup")]
    public PhaseSetup Setup { get; set; }
    
    /// <summary>
    /// This DateTime is not nullable, so when the member is missing from the input it keeps
    /// DateTime's default value instead of null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "setupTimeUtc")]
    public DateTime SetupTimeUtc { get; set; }
    
    [DataMember(IsRequired = true, Name = "phase")]
    public Phase Phase { get; set; }
}
