/*
 * Data contract for one game note with a Guid id, free text and an integer Position. Game holds
 * these in its GameNotes list.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models
{
    [DataContract]
    public class GameNote
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "comment")]
        public string Comment { get; set; }

        [DataMember(Name = "position")]
        public int Position { get; set; }
    }
}
