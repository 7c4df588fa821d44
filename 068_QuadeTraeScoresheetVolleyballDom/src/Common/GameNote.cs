/*
 * Holds one free-text note on a game, with a duration, a position and an optional link to a game
 * action. Every property is serialized under its camel-case contract name.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common
{
    [DataContract]
    public class GameNote
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "comment")]
        public string Comment { get; set; }

        [DataMember(Name = "duration")]
        public TimeSpan Duration { get; set; } = TimeSpan.Zero;

        [DataMember(Name = "position")]
        public int Position { get; set; }

        [DataMember(Name = "linkedActionId")]
        public Guid? LinkedActionId { get; set; }

        public GameNote()
        {
        }

        /// <summary>
        /// Sets only the id, comment and position. Duration keeps its TimeSpan.Zero initializer and
        /// LinkedActionId stays null.
        /// </summary>
        public GameNote(Guid id, string comment, int position)
        {
            this.Id = id;
            this.Comment = comment;
            this.Position = position;
        }
    }
}
