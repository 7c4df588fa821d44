/*
 * A data-contract volleyball command that carries one timeout container and a set number, with no
 * action id or user flag.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Timeout;

[DataContract]
public sealed class AddTimeoutCommand : VolleyballCommand
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "timeout")]
    public TimeoutContainer Timeout { get; set; }
}
