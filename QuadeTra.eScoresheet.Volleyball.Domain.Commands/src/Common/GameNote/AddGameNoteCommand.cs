/*
 * Serializable command carrying a new game note's text, position and duration, plus an optional
 * linked action id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;

[DataContract]
public sealed class AddGameNoteCommand : VolleyballCommand
{
    [DataMember(Name = "comment")]
    public string Comment { get; set; }

    [DataMember(Name = "position")]
    public int Position { get; set; }

    /// <summary>
    /// Nullable, so a note can be sent with no linked action.
    /// </summary>
    [DataMember(Name = "linkedActionId")]
    public Guid? LinkedActionId { get; set; }

    [DataMember(Name = "duration")]
    public TimeSpan Duration { get; set; }
}
