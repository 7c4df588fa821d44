/*
 * Serializable command editing a recorded sanction action by id, sending a full sanction container
 * and whether the user flagged the edit.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

[DataContract]
public sealed class EditSanctionCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "sanction")]
    public SanctionContainer Sanction { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }
}
