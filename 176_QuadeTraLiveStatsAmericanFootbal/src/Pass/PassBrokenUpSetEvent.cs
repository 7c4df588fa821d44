/*
 * Records whether a pass is marked as broken up, as a single serialized flag under the key
 * isBrokenUp.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassBrokenUpSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// Stays false when built with the parameterless constructor.
        /// </summary>
        [DataMember(Name = "isBrokenUp")]
        public bool IsBrokenUp { get; set; }

        public PassBrokenUpSetEvent()
        {
        }

        public PassBrokenUpSetEvent(bool isBrokenUp)
        {
            this.IsBrokenUp = isBrokenUp;
        }
    }
}
