using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when team attack direcitons are updated.</summary> 
    [DataContract]
    public class TeamsAttackDirectionUpdatedEvent : Event
    {
        /// <summary>
        /// Nullable so that an unset actual time can be told apart and replaced by UtcEventTime in
        /// the getter.
        /// </summary>
        private DateTime? actualTimeUtc;

        /// <summary>
        /// Gets or sets the Team One Attack Direction.
        /// </summary>
        /// <value>The attack direction.</value>
        [DataMember(Name = "teamOneAttackDirection")]
        public AttackDirection TeamOneAttackDirection { get; set; }

        /// <summary>
        /// Gets or sets the Team Two Attack Direction.
        /// </summary>
        /// <value>The attack direction.</value>
        [DataMember(Name = "teamTwoAttackDirection")]
        public AttackDirection TeamTwoAttackDirection { get; set; }

        /// <summary>
        /// Gets or sets the utc time at which the event occurred in the real world (measured from when all players entered the pitch).
        /// </summary>
        /// <value>The actual time UTC.</value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc
        {
            // Returns UtcEventTime until a value is set. This keeps the attack direction change
            // tied to a real time even when the sender leaves it out.
            get => this.actualTimeUtc ?? this.UtcEventTime;
            set => this.actualTimeUtc = value;
        }
    }
}
