/*
 * Records the direction set for a pass, using the shared Direction type serialized under the key
 * direction.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassDirectionSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "direction")]
        public Direction Direction { get; set; }

        public PassDirectionSetEvent()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves Direction at its default value instead.
        /// </summary>
        public PassDirectionSetEvent(Direction direction)
        {
            this.Direction = direction;
        }
    }
}
