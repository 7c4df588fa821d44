/*
 * Serializable command inserting a whole sanction container after a given action in a numbered
 * game set, unlike AddSanctionCommand, which takes only a team and optional fields.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

[DataContract]
public sealed class InsertSanctionCommand : VolleyballCommand
{
    [DataMember(Name = "afterActionId")]
    public Guid AfterActionId { get; set; }

    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }

    [DataMember(Name = "sanction")]
    public SanctionContainer Sanction { get; set; }
}
