using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// The game's own ruleset; a period lasts PeriodLengthMinutes, 15 unless set otherwise.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class Ruleset
    {
        public const int DefaultPeriodLengthMinutes = 15;

        [DataMember(Name = "periodLengthMinutes")]
        public int PeriodLengthMinutes { get; set; } = DefaultPeriodLengthMinutes;
    }
}
