/*
 * Event carrying the holder's YardLine together with the HolderPositionOverridden flag, serialized
 * as "holderPosition" and "holderPositionOverridden", so both change in one event.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapHolderPositionSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "holderPosition")] public YardLine HolderPosition { get; set; }

        [DataMember(Name = "holderPositionOverridden")] public bool HolderPositionOverridden { get; set; }

        /// <summary>
        /// When this constructor is used, HolderPosition starts as a new YardLine and the override
        /// flag starts false.
        /// </summary>
        public SnapHolderPositionSetEvent()
        {
            HolderPosition = new YardLine();
        }

        public SnapHolderPositionSetEvent(YardLine holderPosition, bool holderPositionOverridden)
        {
            HolderPosition = holderPosition;
            HolderPositionOverridden = holderPositionOverridden;
        }
    }
}
