/*
 * Records whether an out-of-bounds play is marked as a tackle, as one serialized flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class OutOfBoundsTackleSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// Stays false when the event is built with the parameterless constructor.
        /// </summary>
        [DataMember(Name = "tackle")]
        public bool Tackle { get; set; }

        public OutOfBoundsTackleSetEvent()
        {
        }

        public OutOfBoundsTackleSetEvent(bool tackle)
        {
            this.Tackle = tackle;
        }
    }
}
