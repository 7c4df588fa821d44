/*
 * Top-level ruleset contract that combines the regulation period count with the separate rule
 * classes for timeouts, overtime, field, game actions, setup, coin toss and betting. Serializing
 * one instance writes the whole ruleset as a single nested document. All parts are set together
 * through the constructor. The parameterless constructor is a compile error when called directly,
 * so only reflection-based code such as a deserializer can reach it.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class LeagueRuleset
    {
        /// <summary>
        /// A plain int, so zero or negative counts are not rejected here.
        /// </summary>
        [DataMember(Name = "numberOfRegulationPeriods")]
        public int NumberOfRegulationPeriods { get; set; }

        [DataMember(Name = "timeoutRules")]
        public TimeoutRules TimeoutRules { get; set; }

        [DataMember(Name = "overtimeRules")]
        public OvertimeRules OvertimeRules { get; set; }

        [DataMember(Name = "fieldRules")]
        public FieldRules FieldRules { get; set; }

        [DataMember(Name = "gameActionRules")]
        public GameActionRules GameActionRules { get; set; }

        [DataMember(Name = "gameSetupRules")]
        public GameSetupRules GameSetupRules { get; set; }

        [DataMember(Name = "coinTossRules")]
        public CoinTossRules CoinTossRules { get; set; }

        [DataMember(Name = "bettingFeatures")]
        public BettingFeatures BettingFeatures { get; set; }

        /// <summary>
        /// Required for LiteDB Deserialization. Should not be used in the protocol.
        /// </summary>
        [Obsolete("To support LiteDB deserialization and nullability in the contracts", true)]
        public LeagueRuleset()
        {

        }

        /// <summary>
        /// Stores each argument as given. Nested rule objects are kept by reference and may be
        /// null, since nothing checks them.
        /// </summary>
        public LeagueRuleset(int numberOfRegulationPeriods, TimeoutRules timeoutRules, OvertimeRules overtimeRules, FieldRules fieldRules, GameActionRules gameActionRules, GameSetupRules gameSetupRules, CoinTossRules coinTossRules, BettingFeatures bettingFeatures)
        {
            NumberOfRegulationPeriods = numberOfRegulationPeriods;
            TimeoutRules = timeoutRules;
            OvertimeRules = overtimeRules;
            FieldRules = fieldRules;
            GameActionRules = gameActionRules;
            GameSetupRules = gameSetupRules;
            CoinTossRules = coinTossRules;
            BettingFeatures = bettingFeatures;
        }
    }
}
