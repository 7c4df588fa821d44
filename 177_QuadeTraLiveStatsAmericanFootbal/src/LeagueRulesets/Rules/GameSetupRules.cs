/*
 * Holds a league ruleset's game-setup switches as an immutable record: properties are init-only,
 * and two instances with equal values compare equal.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record GameSetupRules
{
    public bool IsPrintSettingsConfigurationEnabled { get; init; }

    public bool AreOldNumbersForPlayersEnabled { get; init; }

    public bool IsDivisionGameAvailable { get; init; }
  
    /// <summary>
    /// Plain int with no range check here; an unset value stays 0.
    /// </summary>
    public int PlayerNumberLength { get; init; }

    public bool IsPlayerNumberWithLastSymbolAsLetterEnabled { get; init; }

    public bool IsSamePlayerNumberAllowed { get; init; }

    public bool IsGameTypeSelectionAvailable { get; init; }

    public bool IsGameBookCustomizable { get; init; }
}
