/*
 * Mutable per-fixture store of period and penalty lengths. UpdateRuleset copies values in from a
 * domain Ruleset, and GetRuleset copies them out into an AggregatedRuleset. The aggregator calls
 * UpdateRuleset for each ruleset event and GetRuleset on each query.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet
{
    using QuadeTra.LiveStats.Aggregation;
    using Domain.Shared;
    using Domain.Shared.Enums;

    public class RulesetValue : AggregatedValueBase
    {
        public int NumberOfRegularPeriods { get; set; }
        public int RegularPeriodLengthMinutes { get; set; }
        public int NumberOfOvertimePeriods { get; set; }
        public int OvertimePeriodLengthMinutes { get; set; }
        public int PenaltyMinorMinutes { get; set; }
        public int PenaltyMajorMinutes { get; set; }
        public int PenaltyMisconductMinutes { get; set; }
        public int PenaltyGameMisconductMinutes { get; set; }
        /// <summary>
        /// All fields start at 0 and stay 0 until a ruleset sets them.
        /// </summary>
        public int PenaltyDisqualificationMinutes { get; set; }


        public RulesetValue(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        /// <summary>
        /// Period values are always overwritten, but penalty fields change only when their type
        /// appears in PenaltyDurations. A penalty type missing from a later ruleset keeps its
        /// earlier value.
        /// </summary>
        public void UpdateRuleset(Ruleset ruleset)
        {
            NumberOfRegularPeriods = ruleset.NumberOfRegularPeriods;
            NumberOfOvertimePeriods = ruleset.NumberOfOvertimePeriods;
            // The domain names differ from the read-model names: PeriodLengthMinutes feeds
            // RegularPeriodLengthMinutes, and OvertimeLengthMinutes feeds
            // OvertimePeriodLengthMinutes.
            RegularPeriodLengthMinutes = ruleset.PeriodLengthMinutes;
            OvertimePeriodLengthMinutes = ruleset.OvertimeLengthMinutes;

            foreach (var penaltyDuration in ruleset.PenaltyDurations)
            {
                // Penalty types not listed in this switch are ignored. If a type appears more than
                // once, the last entry's duration is kept.
                switch (penaltyDuration.PenaltyType)
                {
                    case PenaltyType.Minor:
                        PenaltyMinorMinutes = penaltyDuration.Duration;
                        break;
                    case PenaltyType.Major:
                        PenaltyMajorMinutes = penaltyDuration.Duration;
                        break;
                    case PenaltyType.GameMisconduct:
                        PenaltyGameMisconductMinutes = penaltyDuration.Duration;
                        break;
                    case PenaltyType.Misconduct:
                        PenaltyMisconductMinutes = penaltyDuration.Duration;
                        break;
                    // Disqualification and MatchPenalty share one field, so whichever comes later
                    // in the list wins. For example, Disqualification 10 followed by MatchPenalty
                    // 5 stores 5.
                    case PenaltyType.Disqualification:
                    case PenaltyType.MatchPenalty:
                        PenaltyDisqualificationMinutes = penaltyDuration.Duration;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a copy, so later ruleset updates do not change a snapshot already handed out.
        /// </summary>
        public AggregatedRuleset GetRuleset()
        {
            return new AggregatedRuleset(NumberOfRegularPeriods, RegularPeriodLengthMinutes, 
                NumberOfOvertimePeriods, OvertimePeriodLengthMinutes, PenaltyMinorMinutes, PenaltyMajorMinutes,
                PenaltyMisconductMinutes, PenaltyGameMisconductMinutes, PenaltyDisqualificationMinutes);
        }
    }

    /// <summary>
    /// Read-only result with get-only properties, passed in the same order as RulesetValue's
    /// fields.
    /// </summary>
    public class AggregatedRuleset
    {
        public int NumberOfRegularPeriods { get; }
        public int RegularPeriodLengthMinutes { get; }
        public int NumberOfOvertimePeriods { get; }
        public int OvertimePeriodLengthMinutes { get; }
        public int PenaltyMinorMinutes { get; }
        public int PenaltyMajorMinutes { get; }
        public int PenaltyMisconductMinutes { get; }
        public int PenaltyGameMisconductMinutes { get; }
        public int PenaltyDisqualificationMinutes { get; }

        public AggregatedRuleset(int numberOfRegularPeriods, int regularPeriodLengthMinutes,
            int numberOfOvertimePeriods, int overtimePeriodLengthMinutes, int penaltyMinorMinutes,
            int penaltyMajorMinutes, int penaltyMisconductMinutes, int penaltyGameMisconductMinutes,
            int penaltyDisqualificationMinutes)
        {
            NumberOfRegularPeriods = numberOfRegularPeriods;
            RegularPeriodLengthMinutes = regularPeriodLengthMinutes;
            NumberOfOvertimePeriods = numberOfOvertimePeriods;
            OvertimePeriodLengthMinutes = overtimePeriodLengthMinutes;
            PenaltyMinorMinutes = penaltyMinorMinutes;
            PenaltyMajorMinutes = penaltyMajorMinutes;
            PenaltyMisconductMinutes = penaltyMisconductMinutes;
            PenaltyGameMisconductMinutes = penaltyGameMisconductMinutes;
            PenaltyDisqualificationMinutes = penaltyDisqualificationMinutes;
        }
    }
}
