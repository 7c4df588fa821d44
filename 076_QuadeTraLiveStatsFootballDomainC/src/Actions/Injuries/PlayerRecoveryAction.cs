using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

/// <summary>
/// Marks the end of an earlier injury.
/// </summary>
[DataContract]
public class PlayerRecoveryAction : GameAction
{
    /// <summary>
    /// Points to the PlayerInjured action
    /// </summary>
    [DataMember(Name = "injuryId", IsRequired = false)]
    public int InjuryId { get; set; }
}
