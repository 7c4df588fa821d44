/*
 * Records a game note edit with the new comment text and position; unlike the added event, it has
 * no protest link or duration.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.GameNote;

[DataContract]
public class GameNoteEditedEvent: VolleyballEvent
{
    [DataMember(Name = "comment")]
    public string Comment { get; set; }

    [DataMember(Name = "position")]
    public int Position { get; set; }

    public GameNoteEditedEvent() { }

    public GameNoteEditedEvent(string comment, int position)
    {
        Comment = comment;
        Position = position;
    } 
}
