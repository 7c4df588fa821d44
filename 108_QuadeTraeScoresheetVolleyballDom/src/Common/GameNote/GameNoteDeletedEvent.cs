/*
 * Marks a game note as deleted; it carries no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.GameNote;

[DataContract]
public class GameNoteDeletedEvent : VolleyballEvent
{
    public GameNoteDeletedEvent()
    {
    }
}
