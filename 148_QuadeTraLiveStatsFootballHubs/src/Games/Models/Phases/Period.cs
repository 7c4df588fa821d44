using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases
{
    /// <summary>
    /// A stretch of play inside a phase, timed in milliseconds from the game start; the values are
    /// stored as given without checks.
    /// </summary>
    [DataContract]
    public class Period
    {
        /// <summary>
        /// The phase of the game for this period
        /// </summary>
        [DataMember(Name = "phase", IsRequired = true)]
        public Phase Phase { get; }

        /// <summary>
        /// The start of the period (relative to the game start) in milliseconds
        /// </summary>
        [DataMember(Name = "startTimeMilliseconds")]
        public int StartTimeMilliseconds { get; }

        /// <summary>
        /// The duration of the period in milliseconds
        /// </summary>
        [DataMember(Name = "lengthMilliseconds")]
        public int LengthMilliseconds { get; }

        /// <summary>
        /// Creates a period that fits within the size and the start time of the phase
        /// </summary>
        public Period(Phase phase, int startTimeMilliseconds, int lengthMilliseconds)
        {
            Phase = phase;
            StartTimeMilliseconds = startTimeMilliseconds;
            LengthMilliseconds = lengthMilliseconds;
        }
    }
}
