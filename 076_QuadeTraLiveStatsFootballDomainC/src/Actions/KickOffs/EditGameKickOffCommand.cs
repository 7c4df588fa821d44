/*
 * Uses the non-generic edit base rather than a typed action, and adds only an optional team id
 * serialized as teamId.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

[DataContract]
public class EditGameKickOffCommand : EditGameActionCommandBase
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }
}
