/*
 * Fighting-foul settings. FightingFoulConfig pairs a foul subtype with its free-throws awarded.
 * FightingFoulRules combines on/off switches with Rule-wrapped values for the default subtype, the
 * allowed subtypes and an array of those penalty configurations.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using QuadeTra.LiveStats.Basketball.Rulesets.Models;
    using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;

    [DataContract]
    public sealed record FightingFoulConfig
    {
        [DataMember]
        public required FoulSubtype Type { get; init; } = FoulSubtype.Fighting;

        [DataMember]
        public required int FreeThrowsAwarded { get; init; }
    }

    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record FightingFoulRules
    {
        [DataMember]
        public required bool FightingFoulEnabled { get; init; }

        [DataMember]
        public required bool HideIndividualFightingFouls { get; init; }

        [DataMember]
        public required Rule<FoulSubtype> DefaultFightingFoulType { get; init; }

        /// <summary>
        /// The subtypes accepted as fighting fouls, wrapped in Rule like the default subtype above.
        /// </summary>
        [DataMember]
        public required Rule<FoulSubtype[]> FightingFoulTypes { get; init; }

        [DataMember]
        public required bool BenchTechnicalIsAwardedRegardlessOfFightersCount { get; init; }

        /// <summary>
        /// Each entry gives a fighting-foul subtype and the free throws it awards.
        /// </summary>
        [DataMember]
        public required Rule<FightingFoulConfig[]> PenaltiesConfiguration { get; init; }
    }
}
