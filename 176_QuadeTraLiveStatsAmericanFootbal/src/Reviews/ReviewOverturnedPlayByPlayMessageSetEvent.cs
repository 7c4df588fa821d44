/*
 * Serializable event carrying one play-by-play message text for an overturned review.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Reviews
{
    [System.Obsolete("Left for stream compatibility")]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class ReviewOverturnedPlayByPlayMessageSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// The contract name "message" stays fixed, so renaming the property leaves serialized data
        /// readable.
        /// </summary>
        [DataMember(Name = "message")]
        public string Message { get; set; }

        public ReviewOverturnedPlayByPlayMessageSetEvent()
        {
            // Empty rather than null when built without a message.
            Message = string.Empty;
        }

        public ReviewOverturnedPlayByPlayMessageSetEvent(string message)
        {
            Message = message;
        }
    }
}
