/*
 * Event carrying one flag, NoReturn, serialized as "noReturn"; the parameterless constructor
 * leaves it false and the other sets it from its argument.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Return
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class NoReturnSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "noReturn")] public bool NoReturn { get; set; }

        public NoReturnSetEvent()
        {
        }

        public NoReturnSetEvent(bool noReturn)
        {
            NoReturn = noReturn;
        }
    }
}
