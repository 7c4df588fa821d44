using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages
{
    [DataContract]
    public class GameDelayMessage
    {
        /// <summary>
        /// Fractions of a millisecond are cut off; for example 1.5 s gives 1500. Delays beyond the
        /// range of an int do not fit.
        /// </summary>
        public GameDelayMessage(TimeSpan delay, GameDelayReason reason)
        {
            DelayInMilliseconds = (int)delay.TotalMilliseconds;
            Reason = reason;
        }
        
        /// <summary>
        /// The expected length of the duration of the delay in milliseconds.
        /// </summary>
        [DataMember(Name = "delayInMilliseconds")]
        public int DelayInMilliseconds { get; set; }
       
        /// <summary>
        /// GameDelayReason
        /// </summary>
        [DataMember(Name = "reason")]
        public GameDelayReason Reason { get; }
    }
}
