/*
 * Data contract of feature flags carried in the game setup. GameService fills it by translating
 * the flags exposed by GameFeaturesProvider.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models
{
    [DataContract]
    public class GameFeatures
    {
        /// <summary>
        /// Each flag is `required`, so any object initializer creating GameFeatures must set all
        /// five at compile time. None can silently default to false there.
        /// </summary>
        [DataMember(Name = "isProtestEnabled")]
        public required bool IsProtestEnabled { get; set; }

        [DataMember(Name = "isMedicalAssistanceEnabled")]
        public required bool IsMedicalAssistanceEnabled { get; set; }

        [DataMember(Name = "isChallengeEnabled")]
        public required bool IsChallengeEnabled { get; set; }

        [DataMember(Name = "isPrintSettingsEnabled")]
        public required bool IsPrintSettingsEnabled { get; set; }

        [DataMember(Name = "isCoinTossCaptainSelectionEnabled")]
        public required bool IsCoinTossCaptainSelectionEnabled { get; set; }
    }
}
