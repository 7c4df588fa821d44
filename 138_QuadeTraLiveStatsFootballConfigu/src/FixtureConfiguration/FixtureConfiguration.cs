/*
 * Holds the per-fixture feature flags and defaults that a league factory fills in, serialized by
 * the DataContract serializer with each member under its camel-case DataMember name.
 * AltavanFixtureConfiguration and InternationalFixtureConfiguration each build a fresh instance
 * with an object initializer. Any flag a factory leaves out stays false, and any array or object
 * it leaves out stays null. Serialized data carries the DataMember names, so changing a Name value
 * changes the contract, while renaming a property alone does not.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;


namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

/// <summary>
/// Under DataContract only members marked DataMember are serialized, so a new property without the
/// attribute is silently left out of the output.
/// </summary>
[DataContract]
public sealed class FixtureConfiguration
{
    [DataMember(Name = "isLongTeamCodeEnabled")]
    public bool IsLongTeamCodeEnabled { get; set; }

    [DataMember(Name = "isExhibitionTeamTypeEnabled")]
    public bool IsExhibitionTeamTypeEnabled { get; set; }

    /// <summary>
    /// The factories set this to 15 for international fixtures and 10 for ALTAVAN fixtures.
    /// </summary>
    [DataMember(Name = "extraTimeDefaultValueInMinutes")]
    public int ExtraTimeDefaultValueInMinutes { get; set; }

    [DataMember(Name = "isSecondAssistEnabled")]
    public bool IsSecondAssistEnabled { get; set; }

    /// <summary>
    /// Only the international factory sets this to true; Altavan fixtures leave it false.
    /// </summary>
    [DataMember(Name = "isOwnGoalPlayerMandatory")]
    public bool IsOwnGoalPlayerMandatory { get; set; }

    /// <summary>
    /// The ALTAVAN factory sets this object explicitly. The international factory leaves both of its
    /// flags false.
    /// </summary>
    [DataMember(Name = "shirtNumberConfiguration")]
    public ShirtNumberConfiguration ShirtNumberConfiguration { get; set; }

    /// <summary>
    /// Only the international factory sets this; Altavan fixtures leave it false.
    /// </summary>
    [DataMember(Name = "isCaptainMandatory")]
    public bool IsCaptainMandatory { get; set; }

    [DataMember(Name = "isNeutralVenueEnabled")]
    public bool IsNeutralVenueEnabled { get; set; }

    [DataMember(Name = "isConferenceGameEnabled")]
    public bool IsConferenceGameEnabled { get; set; }

    [DataMember(Name = "isTeamAdvantageEnabled")]
    public bool IsTeamAdvantageEnabled { get; set; }

    [DataMember(Name = "isTeamStatisticsEnabled")]
    public bool IsTeamStatisticsEnabled { get; set; }

    [DataMember(Name = "isReverseClockOptionEnabled")]
    public bool IsReverseClockOptionEnabled { get; set; }

    /// <summary>
    /// Only the international factory enables this; Altavan fixtures leave it false.
    /// </summary>
    [DataMember(Name = "isInjuryTimeEnabled")]
    public bool IsInjuryTimeEnabled { get; set; }

    [DataMember(Name = "isGoldenGoalEnabled")]
    public bool IsGoldenGoalEnabled { get; set; }

    [DataMember(Name = "isShotTeamSaveEnabled")]
    public bool IsShotTeamSaveEnabled { get; set; }

    /// <summary>
    /// The international factory sets this true and the Altavan factory sets it false explicitly,
    /// so both leagues state it outright.
    /// </summary>
    [DataMember(Name = "isMissedShotSaveEnabled")]
    public bool IsMissedShotSaveEnabled { get; set; }

    [DataMember(Name = "isNumberOfSubstitutionUnlimited")]
    public bool IsNumberOfSubstitutionUnlimited { get; set; }

    [DataMember(Name = "isWaveSubstitutionEnabled")]
    public bool IsWaveSubstitutionEnabled { get; set; }

    /// <summary>
    /// Only the ALTAVAN factory sets this, so it is null for international fixtures.
    /// </summary>
    [DataMember(Name = "knowMoreUrl")]
    public string? KnowMoreUrl { get; set; }

    [DataMember(Name = "isWebcastAvailable")]
    public bool IsWebcastAvailable { get; set; }

    [DataMember(Name = "isSecondYellowAvailable")]
    public bool IsSecondYellowAvailable { get; set; }

    [DataMember(Name = "isSinBinAvailable")]
    public bool IsSinBinAvailable { get; set; }

    /// <summary>
    /// Both factories fill this and QuickPrintReports from separate lists, so a report can be
    /// available without being on the quick-print list.
    /// </summary>
    [DataMember(Name = "availableReports")]
    public ReportType[] AvailableReports { get; set; }

    [DataMember(Name = "quickPrintReports")]
    public ReportType[] QuickPrintReports { get; set; }

    /// <summary>
    /// The international factory uses A4 and the Altavan factory uses Letter.
    /// </summary>
    [DataMember(Name = "defaultReportPaperKind")]
    public PaperKind DefaultReportPaperKind { get; set; }

    [DataMember(Name = "availableOfficialTypes")]
    public OfficialType[] AvailableOfficialTypes { get; set; }

    [DataMember(Name = "isStatisticiansNetworkSupported")]
    public bool IsStatisticiansNetworkSupported { get; set; }

    [DataMember(Name = "availableYellowCardReasons")]
    public BookingReason[] AvailableYellowCardReasons { get; set; }

    [DataMember(Name = "availableRedCardReasons")]
    public BookingReason[] AvailableRedCardReasons { get; set; }

    [DataMember(Name = "isInterruptionForAbandoningRequired")]
    public bool IsInterruptionForAbandoningRequired { get; set; }

    [DataMember(Name = "isInVenueFeedEnabled")]
    public bool IsInVenueFeedEnabled { get; set; }

    [DataMember(Name = "isAbandonGameReasonRequired")]
    public bool IsAbandonGameReasonRequired { get; set; }

    [DataMember(Name = "isStartupTipMessageEnabled")]
    public bool IsStartupTipMessageEnabled { get; set; }

    /// <summary>
    /// The international factory uses Celsius and the Altavan factory uses Fahrenheit.
    /// TemperatureConfiguration still carries ranges for both units whichever default is chosen.
    /// </summary>
    [DataMember(Name = "defaultTemperatureUnit")]
    public TemperatureUnit DefaultTemperatureUnit { get; set; }

    /// <summary>
    /// The ALTAVAN factory does not set this, so weather conditions are disabled for ALTAVAN fixtures.
    /// </summary>
    [DataMember(Name = "isWeatherConditionsEnabled")]
    public bool IsWeatherConditionsEnabled { get; set; }

    /// <summary>
    /// Both factories assign a new TemperatureConfiguration, so each fixture gets its own ranges
    /// array covering both units.
    /// </summary>
    [DataMember(Name = "temperatureConfiguration")]
    public TemperatureConfiguration TemperatureConfiguration { get; set; }

    [DataMember(Name = "isNicknameAndInternationalNamesEnabled")]
    public bool IsNicknameAndInternationalNamesEnabled { get; set; }

    [DataMember(Name = "isLanguageSelectorEnabled")]
    public bool IsLanguageSelectorEnabled { get; set; }

    [DataMember(Name = "isOfficialAltavanTrainingGameEnabled")]
    public bool IsOfficialAltavanTrainingGameEnabled { get; set; }

    [DataMember(Name = "isCountryForOfficialsEnabled")]
    public bool IsCountryForOfficialsEnabled { get; set; }

    /// <summary>
    /// Only the international factory sets this to true.
    /// </summary>
    [DataMember(Name = "canFinalizeWithoutAttendance")]
    public bool CanFinalizeWithoutAttendance { get; set; }
}
