/*
 * Holds one on/off switch per flag check as a serializable settings object, plus two shared
 * presets with every switch on or every switch off. Each switch is a required init-only bool, so
 * any instance is built with all fourteen values set in an object initializer and cannot change
 * afterwards. The presets are created lazily on first read and then cached in static fields, so
 * repeated reads return the same instance.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Flags;

/// <summary>
/// Only members marked DataMember take part in data-contract serialization; the static preset
/// fields below are never written out.
/// </summary>
[DataContract]
public sealed class FlagConfiguration
{
    /// <summary>
    /// Because every switch is required, adding a new one stops both presets from compiling until
    /// they set it too, which keeps them complete.
    /// </summary>
    [DataMember]
    public required bool AheadOfPreviousGameActionFlagEnabled { get; init; }

    [DataMember]
    public required bool EjectedPlayerFlagEnabled { get; init; }

    [DataMember]
    public required bool FreeThrowNotLinkedToFoulFlagEnabled { get; init; }

    [DataMember]
    public required bool GameClockZeroFlagEnabled { get; init; }

    [DataMember]
    public required bool InvalidActionPossessionFlagEnabled { get; init; }

    [DataMember]
    public required bool InvalidFreeThrowTeamFlagEnabled { get; init; }

    [DataMember]
    public required bool InvalidGameTimeForThrowInFoulTypeFlagEnabled { get; init; }

    [DataMember]
    public required bool InvalidHeadCoachChallengeFlagEnabled { get; init; }

    [DataMember]
    public required bool InvalidSubstitutionFlagEnabled { get; init; }

    [DataMember]
    public required bool MissingAssistFlagEnabled { get; init; }

    [DataMember]
    public required bool PlayerNotOnCourtFlagEnabled { get; init; }

    [DataMember]
    public required bool SequentialSubstitutionRemovalFlagEnabled { get; init; }

    [DataMember]
    public required bool PlayerNotParticipatingFlagEnabled { get; init; }

    [DataMember]
    public required bool PlayerDoubleParticipationFlagEnabled { get; init; }

    /// <summary>
    /// Backing caches for the two presets; each stays null until its matching property is first
    /// read.
    /// </summary>
    private static FlagConfiguration? _allEnabled;
    private static FlagConfiguration? _allDisabled;

    /// <summary>
    /// The ??= operator builds a new instance only while the cache is null, so later reads skip
    /// construction. Sharing one instance is sound because its values are init-only.
    /// </summary>
    public static FlagConfiguration AllEnabled => _allEnabled ??= new()
    {
        AheadOfPreviousGameActionFlagEnabled = true,
        EjectedPlayerFlagEnabled = true,
        FreeThrowNotLinkedToFoulFlagEnabled = true,
        GameClockZeroFlagEnabled = true,
        InvalidActionPossessionFlagEnabled = true,
        InvalidFreeThrowTeamFlagEnabled = true,
        InvalidGameTimeForThrowInFoulTypeFlagEnabled = true,
        InvalidHeadCoachChallengeFlagEnabled = true,
        InvalidSubstitutionFlagEnabled = true,
        MissingAssistFlagEnabled = true,
        PlayerNotOnCourtFlagEnabled = true,
        SequentialSubstitutionRemovalFlagEnabled = true,
        PlayerDoubleParticipationFlagEnabled = true,
        PlayerNotParticipatingFlagEnabled = true
    };

    /// <summary>
    /// Works like AllEnabled with every value false. Its initializer lists the same fourteen
    /// switches in a different order, which has no effect on the result.
    /// </summary>
    public static FlagConfiguration AllDisabled => _allDisabled ??= new()
    {
        AheadOfPreviousGameActionFlagEnabled = false,
        EjectedPlayerFlagEnabled = false,
        FreeThrowNotLinkedToFoulFlagEnabled = false,
        GameClockZeroFlagEnabled = false,
        InvalidActionPossessionFlagEnabled = false,
        InvalidFreeThrowTeamFlagEnabled = false,
        InvalidGameTimeForThrowInFoulTypeFlagEnabled = false,
        InvalidHeadCoachChallengeFlagEnabled = false,
        InvalidSubstitutionFlagEnabled = false,
        MissingAssistFlagEnabled = false,
        PlayerNotOnCourtFlagEnabled = false,
        SequentialSubstitutionRemovalFlagEnabled = false,
        PlayerNotParticipatingFlagEnabled = false,
        PlayerDoubleParticipationFlagEnabled = false
    };
}
