using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Substitutions
{
    /// <summary>
    /// The player deleted from substitution event.
    /// </summary>
    [DataContract]
    public class PlayerDeletedFromSubstitutionEvent : GameActionEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the player id.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }

        /// <summary>
        /// Gets or sets the deleted time UTC.
        /// </summary>
        [DataMember(Name = "deletedTimeUtc")]
        public DateTime DeletedTimeUtc { get; set; }
    }
}
