using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Represents a period of a game.</summary>
    [DebuggerDisplay("{Id}, {Length}")]
    [DataContract]
    public class Period
    {
        /// <summary>Gets or sets the phase of the period.</summary>
        /// <value>The phase.</value>
        [DataMember(Name = "id")]
        public Phase Id { get; set; }

        /// <summary>Gets or sets the start time.</summary>
        /// <value>The start time.</value>
        [DataMember(Name = "startTime")]
        public TimeSpan StartTime { get; set; }

        /// <summary>Gets or sets the length.</summary>
        /// <value>The length.</value>
        [DataMember(Name = "length")]
        public TimeSpan Length { get; set; }

        /// <summary>Initializes a new instance of the <see cref="Period"/> class.</summary>
        public Period()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Period"/> class.</summary>
        /// <param name="id">The phase.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="length">The length.</param>
        public Period(Phase id, TimeSpan startTime, TimeSpan length)
        {
            // Nothing is validated, so periods can overlap or have a zero length.
            this.Id = id;
            // StartTime and Length are separate values, and the end is derived from them. Example:
            // a start of 45 minutes and a length of 45 minutes ends at 90 minutes.
            this.StartTime = startTime;
            this.Length = length;
        }
    }
}
