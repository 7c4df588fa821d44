/*
 * Carries a ruleset's coin-toss settings: two optional counters, the play type used after an
 * overtime toss, and separate option arrays for regular and overtime periods. Nothing here
 * validates the values or relates the arrays to the counters.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class CoinTossRules
    {
        /// <summary>
        /// Nullable, so an absent setting stays null instead of reading as zero.
        /// </summary>
        [DataMember(Name = "occursEveryNthOvertimePeriod")]
        public int? OccursEveryNthOvertimePeriod { get; set; }

        [DataMember(Name = "winnerTeamSelectEveryNthOvertimeToss")]
        public int? WinnerTeamSelectEveryNthOvertimeToss { get; set; }

        [DataMember(Name = "overtimePlayAfterCoinToss")]
        public PlayType OvertimePlayAfterCoinToss { get; set; }

        [DataMember(Name = "regularPeriodOptions")]
        public CoinTossOption[] RegularPeriodOptions { get; set; }

        [DataMember(Name = "overtimeOptions")]
        public CoinTossOption[] OvertimeOptions { get; set; }

        /// <summary>
        /// Required for LiteDB Deserialization. Should not be used in the protocol.
        /// </summary>
        [Obsolete("To support LiteDB deserialization and nullability in the contracts", true)]
        public CoinTossRules()
        {

        }

        /// <summary>
        /// Copies each argument into its property as given, with no null or range checks. The
        /// arrays are kept by reference, so later changes to them show through this object.
        /// </summary>
        public CoinTossRules(int? occursEveryNthOvertimePeriod, int? winnerTeamSelectEveryNthOvertimeToss, PlayType overtimePlayAfterCoinToss, CoinTossOption[] regularPeriodOptions, CoinTossOption[] overtimeOptions)
        {
            OccursEveryNthOvertimePeriod = occursEveryNthOvertimePeriod;
            WinnerTeamSelectEveryNthOvertimeToss = winnerTeamSelectEveryNthOvertimeToss;
            OvertimePlayAfterCoinToss = overtimePlayAfterCoinToss;
            RegularPeriodOptions = regularPeriodOptions;
            OvertimeOptions = overtimeOptions;
        }
    }
}
