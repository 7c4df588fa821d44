using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// The period a game action belongs to: its number and its type.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class Period
    {
        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "type")]
        public PeriodType Type { get; set; }
    }
}
