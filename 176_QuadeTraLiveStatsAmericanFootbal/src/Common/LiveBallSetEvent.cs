/*
 * Serializable event that sets whether the ball is live. The parameterless constructor leaves
 * LiveBall false until a setter or deserialization assigns it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class LiveBallSetEvent : AmericanFootballEvent
    {
        public LiveBallSetEvent()
        {
        }

        public LiveBallSetEvent(bool liveBall)
        {
            LiveBall = liveBall;
        }

        [DataMember(Name = "liveBall")]
        public bool LiveBall { get; set; }
    }
}
