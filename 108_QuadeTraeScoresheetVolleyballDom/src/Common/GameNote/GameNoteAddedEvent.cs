/*
 * Records a game note being added as a data contract whose fields serialize under the camel-case
 * names given, with an optional protest link and a duration.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.GameNote;

[DataContract]
public class GameNoteAddedEvent : VolleyballEvent
{
    [DataMember(Name = "comment")]
    public string Comment { get; set; }
    
    [DataMember(Name = "position")]
    public int Position { get; set; }
    
    /// <summary>
    /// Null when the note is tied to no protest.
    /// </summary>
    [DataMember(Name = "protestId")]
    public Guid? ProtestId { get; set; }
    
    [DataMember(Name = "duration")]
    public TimeSpan Duration { get; set; }

    public GameNoteAddedEvent() { }

    public GameNoteAddedEvent(string comment, int position, Guid? protestId, TimeSpan duration)
    {
        Comment = comment;
        Position = position;
        ProtestId = protestId;
        Duration = duration;
    }
}
