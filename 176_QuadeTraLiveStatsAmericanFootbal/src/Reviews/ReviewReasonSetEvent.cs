/*
 * Event carrying a review's reason and overturned play-by-play message together, so both texts are
 * replaced in one event.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Reviews
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class ReviewReasonSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "reason")] public string Reason { get; set; }

        [DataMember(Name = "overturnedPlayByPlayMessage")]
        public string OverturnedPlayByPlayMessage { get; set; }

        /// <summary>
        /// Both texts start empty here; the two-argument constructor stores its arguments as given,
        /// including null.
        /// </summary>
        public ReviewReasonSetEvent()
        {
            Reason = string.Empty;
            OverturnedPlayByPlayMessage = string.Empty;
        }

        public ReviewReasonSetEvent(string reason, string overturnedPlayByPlayMessage)
        {
            Reason = reason;
            OverturnedPlayByPlayMessage = overturnedPlayByPlayMessage;
        }
    }
}
