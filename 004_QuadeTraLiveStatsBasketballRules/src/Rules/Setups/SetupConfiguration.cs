/*
 * Collects the game-setup switches, one roster limit and one height format in a single immutable
 * record that is serialized through data contracts. Every property is required, so an object
 * initializer must set all twenty. A with-expression copies the record and changes only the values
 * it names.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;

/// <summary>
/// Only members marked DataMember take part in data-contract serialization, so a new property needs
/// that attribute to be persisted.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record SetupConfiguration
{
    [DataMember]
    public required bool AssignUmpire1AndUmpire2BySequence { get; init; }

    [DataMember]
    public required bool IsTeamRecordEnabled { get; init; }

    [DataMember]
    public required bool IsExhibitionTeamTypeEnabled { get; init; }

    [DataMember]
    public required bool IsPlayersYearEnabled { get; init; }

    [DataMember]
    public required bool AreHomeAwayShirtNumbersUsed { get; init; }

    /// <summary>
    /// The limit is only stored here and no bound is checked, so zero or a negative value passes
    /// through unchanged.
    /// </summary>
    [DataMember]
    public required int MaxRosterSize { get; init; }

    [DataMember]
    public required bool IsTeamAdvantageEnabled { get; init; }

    [DataMember]
    public required bool IsConferenceGameEnabled { get; init; }

    [DataMember]
    public required bool IsGenderSelectionEnabled { get; init; }

    [DataMember]
    public required bool IsCaptainMandatory { get; init; }

    [DataMember]
    public required bool IsPregamePlayerAsCoachSelectionEnabled { get; init; }

    [DataMember]
    public required bool IsNeutralVenueEnabled { get; init; }

    [DataMember]
    public required bool IsGameNumberMandatory { get; init; }

    [DataMember]
    public required bool IsWheelchairBasketballAvailable { get; init; }

    [DataMember]
    public required HeightFormat HeightFormat { get; init; }

    [DataMember]
    public required bool UseExternalIdForLeagueMatchId { get; init; }

    [DataMember]
    public required bool IsPlayerLicenseRequired { get; init; }

    [DataMember]
    public required bool IsCoachLicenseRequired { get; init; }

    [DataMember]
    public required bool IsReportFooterEnabled { get; init; }

    [DataMember]
    public required bool IsReportInternationalNamesEnabled { get; init; }
}
