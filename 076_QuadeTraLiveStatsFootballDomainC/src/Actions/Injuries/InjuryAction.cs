using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

/// <summary>
/// Full injury record. The player may be unknown.
/// </summary>
[DataContract]
public class InjuryAction : GameAction
{
    /// <summary>
    /// Dummy column.
    /// </summary>
    [DataMember(Name = "isOffPitch", IsRequired = false)]
    public bool IsOffPitch { get; set; }
    
    /// <summary>
    /// Nullable when IsOffPitch / unknown player.
    /// </summary>
    [DataMember(Name = "playerId", IsRequired = false)]
    public int? PlayerId { get; set; }
}
