using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;

/// <summary>
/// Defines configuration options for a basketball game that implement <see cref="IGame"/>, directly
/// influencing user interface behavior and game logic decisions.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record GameConfiguration
{
    /// <summary>
    /// Gets a value indicating whether comments are enabled for <see cref="IGame"/> instances.
    /// </summary>
    /// <remarks>
    /// When <see langword="true"/>, the game allows users to add comments during gameplay. When <see langword="false"/>,
    /// comment functionality is disabled.
    /// </remarks>
    [DataMember]
    public required bool IsCommentsEnabled { get; init; }

    /// <summary>
    /// Gets a value indicating whether empty periods can be inserted during a game.
    /// </summary>
    /// <remarks>
    /// When <see langword="true"/>, the game allows users to insert empty periods to accommodate for
    /// timing issues like delayed or equalized starts. When <see langword="false"/>, empty period insertion is
    /// not possible.
    /// </remarks>
    [DataMember]
    public required bool IsEmptyPeriodInsertionEnabled { get; init; }

    /// <summary>
    /// Gets a value indicating whether timeouts registered with video clock times
    /// are presented directly to the operator, otherwise they are automatically
    /// registered against a game clock time following a standard formula.
    /// </summary>
    /// <remarks>
    /// When <see langword="true"/>, the operator chooses their own time to register a timeout.
    /// When <see langword="false"/>, the operator is not able to register a timeout with a specific time,
    /// and it is registered automatically with a predefined timing formula.
    /// </remarks>
    [DataMember]
    public required bool DisplayTimeoutsRegistered { get; init; }

    /// <summary>
    /// Gets a value indicating whether timeouts should be marked as a timeout deficiency
    /// if conditions are met.
    /// </summary>
    /// <remarks>
    /// When <see langword="true"/>, the game allows users to add timeouts against a team
    /// which will mark them as a timeout deficiency.
    /// </remarks>
    [DataMember]
    public required bool ShouldMarkTimeoutsDeficiency { get; init; }

    /// <summary>
    /// Gets a value indicating whether timeout notifications are displayed.
    /// </summary>
    /// <remarks>
    /// When <see langword="true"/>, the game will ask the operator to confirm that registered
    /// timeouts are when the coaches go to take the timeout.
    /// </remarks>
    [DataMember]
    public required bool AreTimeoutNotificationsEnabled { get; init; }

    /// <summary>
    /// Gets a value indicating whether the option to select different court types is shown.
    /// </summary>
    /// <remarks>
    /// When <see langword="true"/>, the choice from a set of available court types will be shown,
    /// otherwise the <see cref="DefaultCourtType"/> will be used.
    /// </remarks>
    [DataMember]
    public required bool IsCourtSelectionEnabled { get; init; }

    /// <summary>
    /// Gets the default court type for the game.
    /// </summary>
    [DataMember]
    public required CourtType DefaultCourtType { get; init; }

    /// <summary>
    /// Gets the collection of available court types for the game.
    /// </summary>
    [DataMember]
    public required IReadOnlyCollection<CourtType> AvailableCourtTypes { get; init; }

    /// <summary>
    /// Gets a value indicating whether the re-selection of starting lineups is allowed.
    /// </summary>
    [DataMember]
    public required bool IsReselectStartersButtonAllowed { get; init; }

    /// <summary>
    /// Gets the minimum time in seconds before the end of a period required to enable no-rebound conditions.
    /// </summary>
    [DataMember]
    public required int TimeBeforePeriodEndToEnableNoReboundInSeconds { get; init; }

    /// <summary>
    /// Gets a value indicating whether to use 24-sec turnover labeling for output data.
    /// </summary>
    [DataMember]
    public required bool Use24SecTurnoverForOutput { get; init; }

    /// <summary>
    /// Gets a value indicating whether the points are visible per player.
    /// </summary>
    [DataMember]
    public required bool IsPlayerPointsVisible { get; init; }

    /// <summary>
    /// Gets a value indicating whether the starting five selection is restricted to pre-game.
    /// </summary>
    [DataMember]
    public required bool IsStartingFiveSelectionRestrictedToPreGame { get; init; }

    /// <summary>
    /// Gets a value indicating whether partial starting five is allowed during game setup.
    /// </summary>
    [DataMember]
    public required bool CanDeclarePartialStartingFiveDuringGameSetup { get; init; }

    /// <summary>
    /// Gets a value indicating whether post-game signatures capture is enabled.
    /// </summary>
    [DataMember]
    public required bool ArePostGameSignaturesEnabled { get; init; }

    /// <summary>
    /// Gets a value indicating whether the clock component is enabled.
    /// </summary>
    [DataMember]
    public required bool IsClockEnabled { get; init; }

    /// <summary>
    /// Gets the list of available signature types for post-game signatures.
    /// </summary>
    [DataMember]
    public required IReadOnlyCollection<SignatureType> AvailablePostGameSignatures { get; init; }

    /// <summary>
    /// Gets a value indicating whether the game protest is enabled.
    /// </summary>
    [DataMember]
    public required bool IsGameProtestEnabled { get; init; }

    /// <summary>
    /// Gets the list of available signature types for game protest signatures.
    /// </summary>
    [DataMember]
    public required IReadOnlyCollection<SignatureType> AvailableGameProtestSignatures { get; init; }

    /// <summary>
    /// Gets a value indicating whether the pre-game signatures are enabled.
    /// </summary>
    [DataMember]
    public required bool ArePreGameSignaturesEnabled { get; init; }

    /// <summary>
    /// Gets the list of available signature types for pre-game signatures.
    /// </summary>
    [DataMember]
    public required IReadOnlyCollection<SignatureType> AvailablePreGameSignatures { get; init; }

    /// <summary>
    /// Gets the default home team shooting direction.
    /// </summary>
    [DataMember]
    public required Location DefaultHomeTeamShootingDirection { get; init; }

    /// <summary>
    /// Gets the default home team bench location.
    /// </summary>
    [DataMember]
    public required Location DefaultHomeTeamBenchLocation { get; init; }

    /// <summary>
    /// Gets the default team side.
    /// </summary>
    [DataMember]
    public required Location DefaultTeamSide { get; init; }
}
