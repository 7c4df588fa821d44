using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using static QuadeTra.LiveStats.Football.ReportingService.DataContracts.PaperKind;


namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

public static partial class AltavanFixtureConfiguration
{
    /// <summary>
    /// Builds the ALTAVAN defaults: Letter paper, Fahrenheit, 10-minute extra time, and unlimited and
    /// wave substitutions. Weather conditions stay disabled because the flag is not set.
    /// </summary>
    public static FixtureConfiguration CreateFixtureConfiguration() =>
        new FixtureConfiguration
        {
            IsNeutralVenueEnabled = true,
            IsConferenceGameEnabled = true,
            IsReverseClockOptionEnabled = true,
            IsLongTeamCodeEnabled = true,
            IsTeamAdvantageEnabled = true,
            IsTeamStatisticsEnabled = true,
            IsSecondAssistEnabled = true,
            IsNumberOfSubstitutionUnlimited = true,
            IsGoldenGoalEnabled = true,
            ExtraTimeDefaultValueInMinutes = 10,
            IsExhibitionTeamTypeEnabled = true,
            IsShotTeamSaveEnabled = true,
            IsWaveSubstitutionEnabled = true,
            KnowMoreUrl = "https://www.leaguehelp.example/faq",
            AvailableReports = GetAvailableReports(),
            QuickPrintReports = GetQuickPrintReports(),
            DefaultReportPaperKind = Letter,
            AvailableOfficialTypes = GetAvailableOfficialTypes(),
            AvailableYellowCardReasons = GetAvailableYellowCardReasons(),
            AvailableRedCardReasons = GetAvailableRedCardReasons(),
            ShirtNumberConfiguration = new ShirtNumberConfiguration()
            {
                PlayerShirtNumberLeadingZerosIgnored = false,
                AllowUniqueZeroBasedShirtNumbers = true
            },
            IsInVenueFeedEnabled = true,
            IsAbandonGameReasonRequired = true,
            IsStartupTipMessageEnabled = true,
            DefaultTemperatureUnit = TemperatureUnit.Fahrenheit,
            TemperatureConfiguration = new TemperatureConfiguration(),
            IsOfficialAltavanTrainingGameEnabled = true,
            IsMissedShotSaveEnabled = false,
        };
}
