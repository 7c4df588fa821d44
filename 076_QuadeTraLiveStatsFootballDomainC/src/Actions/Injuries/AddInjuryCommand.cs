using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

/// <summary>
/// Records an injury for a team. The player may be assigned later.
/// </summary>
[DataContract]
public class AddInjuryCommand : InGameCommandBase
{
    /// <summary>
    /// Required, so deserialization fails without "teamId".
    /// </summary>
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// When player is falling to the ground this and he stays there (the teammates must be allowed to play on)
    /// + add yellow card OR red card to the injured player.
    /// </summary>
    [DataMember(Name = "isOffPitch")]
    public bool IsOffPitch { get; set; }
}
