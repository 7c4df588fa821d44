/*
 * Holds a ruleset's foul settings as an immutable record that can be serialized with DataContract:
 * boolean switches, plus Rule-wrapped foul subtype lists. Every property is required and
 * init-only, so a caller must set all of them in one object initializer and cannot change them
 * afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls
{
    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record FoulConfiguration
    {
        /// <summary>
        /// DataContract serialization writes only members marked DataMember, so a property added
        /// without this attribute would be skipped.
        /// </summary>
        [DataMember]
        public required bool IsTechnicalFoulButtonVisible { get; init; }

        [DataMember]
        public required bool ShouldMarkLastFoulBeforeBonus { get; init; }

        [DataMember]
        public required bool ShouldDisplayFoulsLimitWarning { get; init; }

        [DataMember]
        public required bool ShouldDisplayDisqualifiedTeamMemberWarning { get; init; }

        [DataMember]
        public required bool ShouldDisplayTeamBonusNotification { get; init; }

        [DataMember]
        public required bool UseCompensationFouls { get; init; }

        [DataMember]
        public required bool ShowFoulDescriptions { get; init; }

        [DataMember]
        public required bool IsLegacyFoulTypesAvailable { get; init; }

        /// <summary>
        /// These rules hold jagged arrays, so each rule value can contain several separate groups
        /// of subtypes.
        /// </summary>
        [DataMember]
        public required Rule<FoulSubtype[][]> PersonalFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> FoulTypesNotCountedAsTeamFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> TechnicalFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> CoachTechnicalFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> BenchTechnicalFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> TeamTechnicalFouls { get; init; }

        /// <summary>
        /// Unlike the jagged rules, this rule takes one flat subtype array, as do the compensation
        /// coach and bench rules, so the two shapes cannot be swapped.
        /// </summary>
        [DataMember]
        public required Rule<FoulSubtype[]> RequiredFoulOnTypes { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> CompensationFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[]> CompensationCoachFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[]> CompensationBenchFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> PregameFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype[][]> PeriodPendingFouls { get; init; }
    }
}
