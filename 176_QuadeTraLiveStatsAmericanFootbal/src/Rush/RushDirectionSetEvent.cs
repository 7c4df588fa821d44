/*
 * Event carrying a new rush Direction, serialized as "direction"; the parameterless constructor
 * leaves it at its default value and the other stores its argument.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class RushDirectionSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "direction")] public Direction Direction { get; set; }

        public RushDirectionSetEvent()
        {
        }

        public RushDirectionSetEvent(Direction direction)
        {
            Direction = direction;
        }
    }
}
