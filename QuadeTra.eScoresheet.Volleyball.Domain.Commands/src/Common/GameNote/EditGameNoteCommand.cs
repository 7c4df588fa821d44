/*
 * Serializable command that carries a whole replacement game note object rather than separate
 * changed fields.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;

[DataContract]
public sealed class EditGameNoteCommand : VolleyballCommand
{
    [DataMember(Name = "gameNote")]
    public Shared.Common.GameNote GameNote { get; set; }
}
