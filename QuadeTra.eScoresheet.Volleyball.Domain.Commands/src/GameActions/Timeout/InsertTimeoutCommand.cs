/*
 * A data-contract volleyball command with the set number and timeout of AddTimeoutCommand, plus a
 * user flag and the id of the action the timeout follows.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Timeout;

[DataContract]
public sealed class InsertTimeoutCommand : VolleyballCommand
{
    [DataMember(Name = "afterActionId")]
    public Guid AfterActionId { get; set; }

    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }

    [DataMember(Name = "timeout")]
    public TimeoutContainer Timeout { get; set; }
}
