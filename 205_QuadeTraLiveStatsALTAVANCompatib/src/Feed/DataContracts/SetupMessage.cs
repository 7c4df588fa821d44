using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Match rules sent at setup; consumers use them to read fouls, periods and timeouts in other
    /// messages.
    /// </summary>
    [DataContract]
    [MessageType("setup")]
    public class SetupMessage : MessageBase
    {
        /// <summary>
        /// Shot clock length in seconds
        /// </summary>
        [DataMember(Name = "shotClock")]
        public int ShotClock { get; set; }

        /// <summary>
        /// Personal and technical foul values from the match rules; the max values give the limits
        /// per player.
        /// </summary>
        [DataMember(Name = "foulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        /// <summary>
        /// Team fouls allowed before the bonus applies.
        /// </summary>
        [DataMember(Name = "foulsBeforeBonus")]
        public int FoulsBeforeBonus { get; set; }

        [DataMember(Name = "maxFoulsPersonal")]
        public int MaxFoulsPersonal { get; set; }

        [DataMember(Name = "maxFoulsTechnical")]
        public int MaxFoulsTechnical { get; set; }

        [DataMember(Name = "periods")]
        public SetupMessagePeriods Periods { get; set; }

        [DataMember(Name = "timeouts")]
        public SetupMessageTimeouts Timeouts { get; set; }
    }

    /// <summary>
    /// Period layout. For example, Number 4 with Length 600 gives four ten-minute regular periods,
    /// and ExtraTimeLength 300 makes each extra period five minutes.
    /// </summary>
    [DataContract]
    public class SetupMessagePeriods
    {
        /// <summary>
        /// Maximum number of periods including extra time - the real number of periods to play can be higher or lower
        /// </summary>
        [DataMember(Name = "number")]
        public int Number { get; set; }

        /// <summary>
        /// Duration of a regular period in seconds
        /// </summary>
        [DataMember(Name = "length")]
        public int Length { get; set; }

        /// <summary>
        /// Flag indicating whether there could be extra time (if the match scores are equal at the end of the 
        /// mandatory number of periods)
        /// </summary>
        [DataMember(Name = "extraTime")]
        public int ExtraTime { get; set; }

        /// <summary>
        /// Length of an extra time period in seconds
        /// </summary>
        [DataMember(Name = "extraTimeLength")]
        public int ExtraTimeLength { get; set; }

        /// <summary>
        /// Break period in seconds between regular periods, if any
        /// </summary>
        [DataMember(Name = "breakPeriod")]
        public int BreakPeriod { get; set; }

        /// <summary>
        /// Break half time in seconds
        /// </summary>
        [DataMember(Name = "breakHalfTime")]
        public int BreakHalfTime { get; set; }
    }

    /// <summary>
    /// Timeout allowance. The Basic style uses the per-period values; Advanced also uses the half
    /// and extra-time values.
    /// </summary>
    [DataContract]
    public class SetupMessageTimeouts
    {
        /// <summary>
        /// Indicates the style how the number of timeouts is determined for the teams.
        /// Basic: Number of timeouts for both teams for each period.
        /// Advanced: Number of timeouts for both teams for each period; different number of timeouts for first and second half; and additional number of timeouts for the extra time.
        /// </summary>
        [DataMember(Name = "timeoutsStyle")]
        public TimeoutsStyle TimeoutsStyle { get; set;}

        /// <summary>
        /// Number of timeouts for teamNumber=1 in the first period
        /// </summary>
        [DataMember(Name = "timeoutsPeriod1")]
        public int TimeoutsPeriod1 { get; set; }

        /// <summary>
        /// Number of timeouts for teamNumber=1 in the second period
        /// </summary>
        [DataMember(Name = "timeoutsPeriod2")]
        public int TimeoutsPeriod2 { get; set; }

        /// <summary>
        /// Number of timeouts for teamNumber=1 in the third period
        /// </summary>
        [DataMember(Name = "timeoutsPeriod3")]
        public int TimeoutsPeriod3 { get; set; }

        /// <summary>
        /// Number of timeouts for teamNumber=1 in the fourth period
        /// </summary>
        [DataMember(Name = "timeoutsPeriod4")]
        public int TimeoutsPeriod4 { get; set; }

        /// <summary>
        /// Number of timeouts for teamNumber=1 in the first half of the match (in case the match consists of more than 2 periods)
        /// </summary>
        [DataMember(Name = "timeoutsHalf1")]
        public int TimeoutsHalf1 { get; set; }

        /// <summary>
        /// Number of timeouts for teamNumber=1 in the second half of the match (in case the match consists of more than 2 periods)
        /// </summary>
        [DataMember(Name = "timeoutsHalf2")]
        public int TimeoutsHalf2 { get; set; }

        /// <summary>
        /// Number of timeouts for teamNumber=1 in the extra time
        /// </summary>
        [DataMember(Name = "timeoutsExtraTime")]
        public int TimeoutsExtraTime { get; set; }
    }
}
