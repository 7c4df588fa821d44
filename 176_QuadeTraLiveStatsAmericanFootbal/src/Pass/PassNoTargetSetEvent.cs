/*
 * Records whether a pass is marked as having no target, as a single flag serialized under
 * noTarget.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassNoTargetSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// Stays false after the parameterless constructor.
        /// </summary>
        [DataMember(Name = "noTarget")]
        public bool NoTarget { get; set; }

        public PassNoTargetSetEvent()
        {
        }

        public PassNoTargetSetEvent(bool noTarget)
        {
            this.NoTarget = noTarget;
        }
    }
}
