/*
 * Builds the international default fixture configuration: A4 paper, Celsius, 15-minute extra time,
 * a mandatory captain and own-goal player, and webcast, second-yellow, sin-bin and weather options
 * enabled. Flags left out of the initializer, such as neutral venue or unlimited substitutions,
 * stay false.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using static QuadeTra.LiveStats.Football.ReportingService.DataContracts.PaperKind;


namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

public static partial class InternationalFixtureConfiguration
{
    /// <summary>
    /// Each call returns a new instance with new ShirtNumberConfiguration and
    /// TemperatureConfiguration objects. Changing one result's nested objects therefore does not
    /// affect another result, and both shirt-number flags stay false.
    /// </summary>
    public static FixtureConfiguration CreateFixtureConfiguration() =>
        new FixtureConfiguration
        {
            IsCaptainMandatory = true,
            IsInjuryTimeEnabled = true,
            ExtraTimeDefaultValueInMinutes = 15,
            IsOwnGoalPlayerMandatory = true,
            IsMissedShotSaveEnabled = true,
            AvailableReports = GetAvailableReports(),
            QuickPrintReports = GetQuickPrintReports(),
            DefaultReportPaperKind = A4,
            AvailableOfficialTypes = GetAvailableOfficialTypes(),
            AvailableYellowCardReasons = GetAvailableYellowCardReasons(),
            AvailableRedCardReasons = GetAvailableRedCardReasons(),
            ShirtNumberConfiguration = new ShirtNumberConfiguration(),
            IsWebcastAvailable = true,
            IsSecondYellowAvailable = true,
            IsSinBinAvailable = true,
            IsInterruptionForAbandoningRequired = true,
            DefaultTemperatureUnit = TemperatureUnit.Celsius,
            IsWeatherConditionsEnabled = true,
            TemperatureConfiguration = new TemperatureConfiguration(),
            IsNicknameAndInternationalNamesEnabled = true,
            IsLanguageSelectorEnabled = true,
            IsCountryForOfficialsEnabled = true,
            CanFinalizeWithoutAttendance = true,
        };
}
