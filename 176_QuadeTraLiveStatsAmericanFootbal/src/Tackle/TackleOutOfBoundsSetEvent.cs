/*
 * Event carrying the IsOutOfBounds flag, serialized as "isOutOfBounds"; the parameterless
 * constructor leaves it false and the other stores its argument.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Tackle
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TackleOutOfBoundsSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "isOutOfBounds")] public bool IsOutOfBounds { get; set; }

        public TackleOutOfBoundsSetEvent()
        {
        }

        public TackleOutOfBoundsSetEvent(bool isOutOfBounds)
        {
            IsOutOfBounds = isOutOfBounds;
        }
    }
}
