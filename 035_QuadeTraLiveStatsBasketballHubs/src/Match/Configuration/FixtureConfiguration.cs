/*
 * Holds the per-fixture switches and settings exchanged as a data contract, and each property is
 * bound to a camelCase wire name by its DataMember attribute. Every serialized property is
 * declared required, so code that builds the object with an initializer must set all of them. The
 * IsRequired flag on the later members also makes a data-contract serializer reject input that
 * omits them, while the earlier members fall back to their default values when absent. The one
 * property without a DataMember attribute stays outside the contract.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

[DataContract]
public sealed class FixtureConfiguration
{
    [DataMember(Name = "isCommentsEnabled")]
    public required bool IsCommentsEnabled { get; set; }

    [DataMember(Name = "isTeamRecordEnabled")]
    public required bool IsTeamRecordEnabled { get; set; }

    [DataMember(Name = "isExhibitionTeamTypeEnabled")]
    public required bool IsExhibitionTeamTypeEnabled { get; set; }

    /// <summary>
    /// The wire key differs from the property name: clients send and receive
    /// playerHasHomeAwayShirtNumbers, so searching for the property name will not find the key, and
    /// renaming the property leaves the key unchanged.
    /// </summary>
    [DataMember(Name = "playerHasHomeAwayShirtNumbers")]
    public required bool AreHomeAwayShirtNumbersUsed { get; set; }

    /// <summary>
    /// A plain int with no range check here, so zero or a negative value passes through as given.
    /// </summary>
    [DataMember(Name = "maxRosterSize")]
    public required int MaxRosterSize { get; set; }

    [DataMember(Name = "isAssistEnabledForFreeThrow")]
    public required bool IsAssistEnabledForFreeThrow { get; set; }

    [DataMember(Name = "isTeamAdvantageEnabled")]
    public required bool IsTeamAdvantageEnabled { get; set; }

    [DataMember(Name = "isConferenceGameEnabled")]
    public required bool IsConferenceGameEnabled { get; set; }

    [DataMember(Name = "isGenderSelectionEnabled")]
    public required bool IsGenderSelectionEnabled { get; set; }

    [DataMember(Name = "isEmptyPeriodInsertionEnabled")]
    public required bool IsEmptyPeriodInsertionEnabled { get; set; }

    [DataMember(Name = "isNoReboundEnabled")]
    public required bool IsNoReboundEnabled { get; set; }

    [DataMember(Name = "isTechnicalFoulButtonVisible")]
    public required bool IsTechnicalFoulButtonVisible { get; set; }

    [DataMember(Name = "displayTimeoutsRegistered")]
    public required bool DisplayTimeoutsRegistered { get; set; }

    [DataMember(Name = "jumpBallStartsGame")]
    public required bool JumpBallStartsGame { get; set; }

    [DataMember(Name = "jumpBallStartsOvertimePeriods")]
    public required bool JumpBallStartsOvertimePeriods { get; set; }

    [DataMember(Name = "isCaptainMandatory")]
    public required bool IsCaptainMandatory { get; set; }

    [DataMember(Name = "isPregamePlayerAsCoachSelectionEnabled")]
    public required bool IsPregamePlayerAsCoachSelectionEnabled { get; set; }

    [DataMember(Name = "isWrongBasketAllowed")]
    public required bool IsWrongBasketAllowed { get; set; }

    [DataMember(Name = "isNeutralVenueEnabled")]
    public required bool IsNeutralVenueEnabled { get; set; }

    [DataMember(Name = "isGameNumberMandatory")]
    public required bool IsGameNumberMandatory { get; set; }

    [DataMember(Name = "isPlayersYearEnabled")]
    public required bool IsPlayersYearEnabled { get; set; }

    [DataMember(Name = "isScoreboardEnabled")]
    public required bool IsScoreboardEnabled { get; set; }

    [DataMember(Name = "doesScoreboardViewExist")]
    public required bool DoesScoreboardViewExist { get; set; }

    [DataMember(Name = "shouldMarkLastFoulBeforeBonus")]
    public required bool ShouldMarkLastFoulBeforeBonus { get; set; }

    [DataMember(Name = "shouldMarkTimeoutsDeficiency")]
    public required bool ShouldMarkTimeoutsDeficiency { get; set; }

    [DataMember(Name = "areTimeoutNotificationsEnabled")]
    public required bool AreTimeoutNotificationsEnabled { get; set; }

    [DataMember(Name = "isWheelchairBasketballAvailable")]
    public required bool IsWheelchairBasketballAvailable { get; set; }

    [DataMember(Name = "isDeadBallAfterJumpBallTeamRebound")]
    public required bool IsDeadBallAfterJumpBallTeamRebound { get; set; }

    [DataMember(Name = "shouldDisplayFoulsLimitWarning")]
    public required bool ShouldDisplayFoulsLimitWarning { get; set; }

    [DataMember(Name = "isDeadBallReboundAfterShotClockViolation")]
    public required bool IsDeadBallReboundAfterShotClockViolation { get; set; }

    [DataMember(Name = "isCourtSelectionEnabled")]
    public required bool IsCourtSelectionEnabled { get; set; }

    /// <summary>
    /// The array is taken as given: null or empty input is not checked here, and duplicate reasons
    /// are kept.
    /// </summary>
    [DataMember(Name = "jumpBallSituationReasons")]
    public required JumpBallSituationReason[] JumpBallSituationReasons { get; set; }

    [DataMember(Name = "heightFormat")]
    public required HeightFormat HeightFormat { get; set; }

    [DataMember(Name = "shouldResumeClockAfterFreeThrow")]
    public required bool ShouldResumeClockAfterFreeThrow { get; set; }

    [DataMember(Name = "isReselectStartersButtonAllowed")]
    public required bool IsReselectStartersButtonAllowed { get; set; }

    /// <summary>
    /// The value is in milliseconds, as the name states. As a required member it must be present in
    /// incoming data, unlike the boolean switches above it.
    /// </summary>
    [DataMember(IsRequired = true, Name = "timeBeforePeriodEndToEnableNoReboundInMilliseconds")]
    public required int TimeBeforePeriodEndToEnableNoReboundInMilliseconds { get; set; }

    /// <summary>
    /// This is a second reason list kept apart from JumpBallSituationReasons; nothing here keeps
    /// the two arrays consistent with each other.
    /// </summary>
    [DataMember(Name = "jumpBallSituationReasonsTurnoverWithSteal")]
    public required JumpBallSituationReason[] JumpBallSituationReasonsTurnoverWithSteal { get; set; }

    /// <summary>
    /// Nothing here checks that DefaultCourtType is among AvailableCourtTypes. When a court type is
    /// handed to CourtConfigurationViewModel, only FibaDefault, AltavanDefault and
    /// Altavan3PtLineExtended are accepted, and any other value throws ArgumentOutOfRangeException.
    /// </summary>
    [DataMember(IsRequired = true, Name = "availableCourtTypes")]
    public required CourtTypeDto[] AvailableCourtTypes { get; set; }

    [DataMember(IsRequired = true, Name = "defaultCourtType")]
    public required CourtTypeDto DefaultCourtType { get; set; }

    [DataMember(IsRequired = true, Name = "useExternalIdForLeagueMatchId")]
    public required bool UseExternalIdForLeagueMatchId { get; set; }

    [DataMember(IsRequired = true, Name = "useCompensationFouls")]
    public required bool UseCompensationFouls { get; set; }

    [DataMember(IsRequired = true, Name = "showFoulDescriptions")]
    public required bool ShowFoulDescriptions { get; set; }

    [DataMember(IsRequired = true, Name = "isLegacyFoulTypesAvailable")]
    public required bool IsLegacyFoulTypesAvailable { get; set; }

    /// <summary>
    /// This is a nested contract object. Because it is marked IsRequired, a missing
    /// inkConfiguration key fails deserialization rather than quietly leaving the property unset.
    /// </summary>
    [DataMember(IsRequired = true, Name = "inkConfiguration")]
    public required InkConfiguration InkConfiguration { get; set; }

    [DataMember(IsRequired = true, Name = "isFightingFoulEnabled")]
    public required bool IsFightingFoulEnabled { get; set; }

    [DataMember(IsRequired = true, Name = "isReportFooterEnabled")]
    public required bool IsReportFooterEnabled { get; set; }

    [DataMember(IsRequired = true, Name = "isReportInternationalNamesEnabled")]
    public required bool IsReportInternationalNamesEnabled { get; set; }

    /// <summary>
    /// This property has no DataMember attribute, so under the opt-in data contract it is neither
    /// written nor read. It is also not required, so it stays false unless code sets it after the
    /// object is created.
    /// </summary>
    public bool OnLicensingOverrideTvFeedToEnabled { get; set; }
}
