/*
 * In-game command that carries a player id and a team id. Both are required, so input missing
 * either one fails deserialization.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

[DataContract]
public class RecoverPlayerFromInjuryCommand : InGameCommandBase
{
    [DataMember(Name = "playerId", IsRequired = true)]
    public int PlayerId { get; set; }

    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}
