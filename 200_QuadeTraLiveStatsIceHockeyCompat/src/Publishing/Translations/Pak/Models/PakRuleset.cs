/*
 * Copies an aggregated ruleset into the rule-control block. Most values are narrowed to short,
 * while the two period lengths stay int.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class PakRuleset
    {
        public string Header { get; }

        public short RegularPeriodsNumber { get; }

        public int RegularPeriodLengthMinutes { get; }

        public int OvertimePeriodLengthMinutes { get; }

        public short PenaltyMinorMinutes { get; }

        public short PenaltyMajorMinutes { get; }

        public short PenaltyMiscMinutes { get; }

        public short PenaltyGameMiscMinutes { get; }

        public short GrossMiscMinutes { get; }

        public short MatchMiscMinutes { get; }

        public short ScoreboardTimeFlag { get; }

        public short ShotAttemptFlag { get; }

        public short GoalTeamFlag { get; }

        /// <summary>
        /// Values are copied once here, so later changes to the aggregated ruleset are not
        /// reflected in this instance.
        /// </summary>
        public PakRuleset(AggregatedRuleset rulesetValue)
        {
            Header = "RULECTRL";
            // Casting the int source values to short narrows them, so each must fit the short
            // range to keep its value.
            RegularPeriodsNumber = (short)rulesetValue.NumberOfRegularPeriods;
            RegularPeriodLengthMinutes = rulesetValue.RegularPeriodLengthMinutes;
            OvertimePeriodLengthMinutes = rulesetValue.OvertimePeriodLengthMinutes;
            PenaltyMinorMinutes = (short)rulesetValue.PenaltyMinorMinutes;
            PenaltyMajorMinutes = (short)rulesetValue.PenaltyMajorMinutes;
            PenaltyMiscMinutes = (short)rulesetValue.PenaltyGameMisconductMinutes;
            PenaltyGameMiscMinutes = (short)rulesetValue.PenaltyGameMisconductMinutes;
            GrossMiscMinutes = (short)rulesetValue.PenaltyGameMisconductMinutes;
            MatchMiscMinutes = (short)rulesetValue.PenaltyDisqualificationMinutes;
            // The three flags are written as 0 whatever the ruleset holds.
            ScoreboardTimeFlag = 0;
            ShotAttemptFlag = 0;
            GoalTeamFlag = 0;
        }
    }
}
