/*
 * Event switching one risk on or off: it pairs a Risk value with IsActive, serialized as "risk"
 * and "isActive".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Risks
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class RiskStatusSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "risk")] public Risk Risk { get; set; }

        [DataMember(Name = "isActive")] public bool IsActive { get; set; }

        /// <summary>
        /// Leaves Risk at its default and IsActive false.
        /// </summary>
        public RiskStatusSetEvent()
        {
        }

        public RiskStatusSetEvent(Risk risk, bool isActive)
        {
            Risk = risk;
            IsActive = isActive;
        }
    }
}
