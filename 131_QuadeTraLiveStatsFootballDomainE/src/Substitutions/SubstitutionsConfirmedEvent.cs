namespace QuadeTra.LiveStats.Football.Domain.Events.Substitutions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The substitutions confirmed event.
    /// </summary>
    [DataContract]
    public class SubstitutionsConfirmedEvent : Event
    {
        /// <summary>
        /// The update time UTC.
        /// </summary>
        private DateTime? updateTimeUtc;

        /// <summary>
        /// Gets or sets the update time UTC.
        /// </summary>
        [DataMember(Name = "updateTimeUtc")]
        public DateTime UpdateTimeUtc
        {
            // When no update time has been set, this falls back to the event time, so a serialized
            // event always carries a value.
            get => updateTimeUtc ?? UtcEventTime;
            // After any assignment the stored value takes precedence over UtcEventTime.
            set => updateTimeUtc = value;
        }

        /// <summary>
        /// Gets or sets the substitution ids.
        /// </summary>
        [DataMember(Name = "substitutionIds")]
        public int[] SubstitutionIds { get; set; }
    }
}
