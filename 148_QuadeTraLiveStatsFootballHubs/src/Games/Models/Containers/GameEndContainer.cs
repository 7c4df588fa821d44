/*
 * Records when a game finished and when it was finalized. Both timestamps are optional and
 * nullable, so they stay null until set.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class GameEndContainer : ActionContainer
{
    [DataMember(IsRequired = false, Name = "finishTimeUtc")]
    public DateTime? FinishTimeUtc { get; set; }
    
    [DataMember(IsRequired = false, Name = "finalizeTimeUtc")]
    public DateTime? FinalizeTimeUtc { get; set; }
}
