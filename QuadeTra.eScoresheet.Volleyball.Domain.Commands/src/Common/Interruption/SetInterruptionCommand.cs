/*
 * Serializable command that sets the game's interruption type; the type is nullable, so a command
 * may carry none.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.Interruption;

[DataContract]
public sealed class SetInterruptionCommand : VolleyballCommand
{
    [DataMember(Name = "interruptionType")]
    public InterruptionType? InterruptionType { get; set; }
}
