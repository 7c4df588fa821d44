/*
 * A volleyball command, serialized as a data contract under the camel-case names below, that
 * carries substitution items for a set number, a user flag and the id of the action they follow.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;

[DataContract]
public sealed class InsertSubstitutionCommand : VolleyballCommand
{
    [DataMember(Name = "afterActionId")]
    public Guid AfterActionId { get; set; }

    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }

    [DataMember(Name = "substitutionItems")]
    public List<SubstitutionItem> SubstitutionItems { get; set; }
}
