/*
 * Serializable overtime settings for a game type: an enable flag, two optional limits, a
 * per-period timeout count and an extra-point flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameTypeOvertimeRules
    {
        [DataMember(Name = "isOvertimeEnabled")]
        public bool IsOvertimeEnabled { get; set; }

        /// <summary>
        /// Nullable, so an absent limit stays null and is distinct from an explicit zero.
        /// </summary>
        [DataMember(Name = "maxPeriods")]
        public int? MaxPeriods { get; set; }

        [DataMember(Name = "periodLengthMinutes")]
        public int? PeriodLengthMinutes { get; set; }

        [DataMember(Name = "timeoutLimitPerPeriod")]
        public int TimeoutLimitPerPeriod { get; set; }

        [DataMember(Name = "isExtraPointAttemptEnabled")]
        public bool IsExtraPointAttemptEnabled { get; set; }
    }
}
