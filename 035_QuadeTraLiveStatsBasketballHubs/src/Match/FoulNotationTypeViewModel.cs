/*
 * Serializable pair made of a foul notation type and whether that notation is shown circled.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public sealed class FoulNotationTypeViewModel
    {
        public FoulNotationTypeViewModel(FoulNotationType type, bool isCircled)
        {
            Type = type;
            IsCircled = isCircled;
        }

        [DataMember(Name = "type")]
        public FoulNotationType Type { get; set; }

        [DataMember(Name = "isCircled")]
        public bool IsCircled { get; set; }
    }
}
