/*
 * A free-text game note with an integer position; unlike the other containers, it has no base
 * class.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

[DataContract]
public class GameNoteContainer
{
    [DataMember(Name = "comment")]
    public string Comment { get; set; }

    [DataMember(Name = "position")]
    public int Position { get; set; }
}
