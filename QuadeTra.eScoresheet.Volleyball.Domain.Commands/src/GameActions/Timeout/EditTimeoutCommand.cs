/*
 * A data-contract volleyball command that carries a timeout container for the action with the
 * given id, plus a user flag; it has no set number.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Timeout;

[DataContract]
public sealed class EditTimeoutCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "timeout")]
    public TimeoutContainer Timeout { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }
}
