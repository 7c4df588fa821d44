/*
 * Serializable command naming, by its Guid, the game note to delete; it carries no other data.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;

[DataContract]
public sealed class DeleteGameNoteCommand : VolleyballCommand
{
    [DataMember(Name = "gameNoteId")]
    public Guid GameNoteId { get; set; }
}
