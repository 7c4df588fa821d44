/*
 * Serializable command inserting a whole rally, as a container, after a given action in a numbered
 * game set, with whether the user flagged it.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;

[DataContract]
public sealed class InsertRallyCommand : VolleyballCommand
{
    [DataMember(Name = "afterActionId")]
    public Guid AfterActionId { get; set; }

    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }

    [DataMember(Name = "rally")]
    public RallyContainer Rally { get; set; }
}
