/*
 * Holds a league's settings as a count of regulation periods plus seven rule groups, filled either
 * through the full constructor or by reflection-based creation followed by the property setters.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets
{
    public class LeagueRuleset : ILeagueRuleset
    {
        public int NumberOfRegulationPeriods { get; set; }

        public TimeoutRules Timeout { get; set; }

        public OvertimeRules Overtime { get; set; }

        public CoinTossRules CoinToss { get; set; }

        public FieldRules Field { get; set; }

        public GameActionRules GameAction { get; set; }

        public GameSetupRules GameSetup { get; set; }

        public BettingFeatures BettingFeatures { get; set; }

        /// <summary>
        /// Stores each argument unchanged, with no null or range checks, so a null rule group or a
        /// zero period count passes straight through.
        /// </summary>
        public LeagueRuleset(int numberOfRegulationPeriods, TimeoutRules timeout, OvertimeRules overtime, CoinTossRules coinToss, FieldRules field, GameActionRules gameAction, GameSetupRules gameSetup, BettingFeatures bettingFeatures)
        {
            NumberOfRegulationPeriods = numberOfRegulationPeriods;
            Timeout = timeout;
            Overtime = overtime;
            CoinToss = coinToss;
            Field = field;
            GameAction = gameAction;
            GameSetup = gameSetup;
            BettingFeatures = bettingFeatures;
        }

        /// <summary>
        /// As an error-level obsolete member it cannot be called from compiled code, yet reflection
        /// can still invoke it; properties then start as 0 and null.
        /// </summary>
        [Obsolete("To support LiteDB deserialization and nullability in the contracts", error: true)]
        public LeagueRuleset()
        {
        }
    }
}
