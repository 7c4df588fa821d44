/*
 * Match rules for a fixture, with every duration held as int milliseconds. Two Default factories
 * build standard football rules. The bool overload turns the unlimited-substitutions flag into a
 * count and delegates to the int overload, which fills in the values.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public sealed class Rules
    {
        [DataMember(IsRequired = true, Name = "numberOfHalves")]
        public int NumberOfHalves { get; set; }

        [DataMember(IsRequired = true, Name = "halfLengthMilliseconds")]
        public int HalfLengthMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "extraTimeHalfLengthMilliseconds")]
        public int ExtraTimeHalfLengthMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "canGameGoToExtraTime")]
        public bool CanGameGoToExtraTime { get; set; }

        [DataMember(IsRequired = true, Name = "canUsePenaltyShootOuts")]
        public bool? CanUsePenaltyShootOuts { get; set; }

        [DataMember(IsRequired = true, Name = "numberOfPenaltyShootoutKicks")]
        public int NumberOfPenaltyShootoutKicks { get; set; }

        [DataMember(IsRequired = true, Name = "numberOfPlayersOnField")]
        public int NumberOfPlayersOnField { get; set; }

        /// <summary>
        /// The JSON keys halfTimeBreakLength, sinBinTime and warmupTime carry no unit, but their
        /// values are milliseconds like the other durations.
        /// </summary>
        [DataMember(IsRequired = true, Name = "halfTimeBreakLength")]
        public int HalfTimeBreakLengthMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "sinBinTime")]
        public int SinBinTimeMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "warmupTime")]
        public int WarmupTimeMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "efficiencyFormula")]
        public string EfficiencyFormula { get; set; }

        [DataMember(IsRequired = true, Name = "availablePeriods")]
        public Period[] AvailablePeriods { get; set; }

        [DataMember(IsRequired = true, Name = "numberOfSubstitutions")]
        public int NumberOfSubstitutions { get; set; }
        [DataMember(Name = "isClockRunningDownwards")]

        public bool IsClockRunningDownwards { get; set; }
        [DataMember(Name = "isGoldenGoalEnabled")]

        public bool IsGoldenGoalEnabled { get; set; }

        public static Rules Default(bool isClockRunningDownwards, int extraTimeDefaultValue, bool isGoldenGoalEnabledDefaultValue, bool unlimitedSubstitutionsEnabled)
        {
            // int.MaxValue serves as the substitution count when substitutions are unlimited;
            // otherwise the limit is 3.
            const int noSubstitutionsLimit = int.MaxValue;
            return Default(isClockRunningDownwards, extraTimeDefaultValue, isGoldenGoalEnabledDefaultValue, unlimitedSubstitutionsEnabled ? noSubstitutionsLimit : 3);
        }
        
        /// <summary>
        /// Minutes are converted through TotalMilliseconds and cast to int, so 45 minutes gives
        /// 2,700,000 and 15 minutes gives 900,000. extraTimeDefaultValue is in minutes and must
        /// stay at or below 35,791 for its millisecond value to fit in an int.
        /// CanUsePenaltyShootOuts and EfficiencyFormula are not set, so they stay null.
        /// CanGameGoToExtraTime is false even though an extra-time length is supplied.
        /// </summary>
        public static Rules Default(bool isClockRunningDownwards, int extraTimeDefaultValue, bool goldenGoalEnabledDefaultValue, int defaultSubstitutionsLimit)
        {
            // AvailablePeriods holds two Regular phases numbered 1 and 2. They are built with (0,
            // 45 min) and (45 min, 45 min) in milliseconds, so the second phase's first value
            // equals the point where the first phase's 45 minutes end.
            return new Rules
            {
                NumberOfHalves = 2,
                NumberOfSubstitutions = defaultSubstitutionsLimit,
                HalfLengthMilliseconds = (int)45.Minutes().TotalMilliseconds,
                ExtraTimeHalfLengthMilliseconds = (int)extraTimeDefaultValue.Minutes().TotalMilliseconds,
                CanGameGoToExtraTime = false,
                NumberOfPenaltyShootoutKicks = 5,
                NumberOfPlayersOnField = 11,
                HalfTimeBreakLengthMilliseconds = (int)15.Minutes().TotalMilliseconds,
                SinBinTimeMilliseconds = (int)15.Minutes().TotalMilliseconds,
                WarmupTimeMilliseconds = (int)15.Minutes().TotalMilliseconds,
                AvailablePeriods = new[]
                {
                    new Period(new Phase(1, PhaseType.Regular), (int)0.Minutes().TotalMilliseconds, (int)45.Minutes().TotalMilliseconds),
                    new Period(new Phase(2, PhaseType.Regular), (int)45.Minutes().TotalMilliseconds, (int)45.Minutes().TotalMilliseconds)
                },

                IsClockRunningDownwards = isClockRunningDownwards,
                IsGoldenGoalEnabled = goldenGoalEnabledDefaultValue
            };
        }
    }
}
