/*
 * Update command that carries one required player id and a required IsOut flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

[DataContract]
public class SetPlayerInSubstitutionCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "playerId", IsRequired = true)]
    public int PlayerId { get; set; }

    /// <summary>
    /// Mirrors RegisterSubstitutionCommand.IsOut: true when PlayerId is the player leaving the
    /// pitch.
    /// </summary>
    [DataMember(Name = "isOut", IsRequired = true)]
    public bool IsOut { get; set; }
}
