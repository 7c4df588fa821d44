/*
 * Holds setup switches for a ruleset as a serializable contract: seven flags and one integer
 * length. There is no explicit constructor, so a new instance starts with every flag false and
 * PlayerNumberLength at zero until they are set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameSetupRules
    {
        [DataMember(Name = "isPrintSettingsConfigurationEnabled")]
        public bool IsPrintSettingsConfigurationEnabled { get; set; }

        [DataMember(Name = "areOldNumbersForPlayersEnabled")]
        public bool AreOldNumbersForPlayersEnabled { get; set; }

        [DataMember(Name = "isDivisionGameAvailable")]
        public bool IsDivisionGameAvailable { get; set; }

        /// <summary>
        /// This int has no bounds check, so zero or negative values pass through unchanged. Nothing
        /// here ties it to the letter-suffix flag below.
        /// </summary>
        [DataMember(Name = "playerNumberLength")]
        public int PlayerNumberLength { get; set; }

        [DataMember(Name = "isPlayerNumberWithLastSymbolAsLetterEnabled")]
        public bool IsPlayerNumberWithLastSymbolAsLetterEnabled { get; set; }

        [DataMember(Name = "isSamePlayerNumberAllowed")]
        public bool IsSamePlayerNumberAllowed { get; set; }

        [DataMember(Name = "isGameTypeSelectionAvailable")]
        public bool IsGameTypeSelectionAvailable { get; set; }

        [DataMember(Name = "isGameBookCustomizable")]
        public bool IsGameBookCustomizable { get; set; }
    }
}
