/*
 * Records whether a pass is marked as dropped, serialized as one flag under the key dropped.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassDroppedSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// False unless set through the constructor or the setter.
        /// </summary>
        [DataMember(Name = "dropped")]
        public bool Dropped { get; set; }

        public PassDroppedSetEvent()
        {
        }

        public PassDroppedSetEvent(bool dropped)
        {
            this.Dropped = dropped;
        }
    }
}
