/*
 * Checks print and quick-print rules against a real SQLite settings file. Settings are written
 * with one PrintManager and read back through a second one on the same file, so what is checked
 * went through storage. Further cases cover a stored quick-print report name that is not known,
 * printing without a printer, and quick printing a report that has no quick-print form.
 */
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using Xunit;

namespace Football.Reports.Tests;

public class ReportRulesTests
{
    /// <summary>
    /// Default printing goes to Office with 2 copies on Letter, and quick printing uses the given
    /// report with 3 copies.
    /// </summary>
    private static FixturePrintAndReportSettings Settings(ReportType quickPrint) => new()
    {
        DefaultPrintSettings = new PrintSettings { PrinterName = "Office", NumberOfCopies = 2, PaperKind = PaperKind.Letter },
        QuickPrintSettings = new QuickPrintSettings { ReportType = quickPrint, NumberOfCopies = 3 }
    };

    [Fact]
    public void Print_settings_applied_to_a_fixture_are_kept_in_local_storage()
    {
        var file = RecordedMatch.NewSettingsFile();
        new PrintManager(RecordedMatch.SettingsStore(file)).ApplySettings("f1", Settings(ReportType.ShotChart));

        // A second PrintManager over the same file can only see the settings if they were written
        // to the database.
        var read = new PrintManager(RecordedMatch.SettingsStore(file)).GetPrintSettings("f1");

        Assert.Equal(("Office", 2, PaperKind.Letter), (read.DefaultPrintSettings.PrinterName, read.DefaultPrintSettings.NumberOfCopies, read.DefaultPrintSettings.PaperKind));
        Assert.Equal((ReportType.ShotChart, 3), (read.QuickPrintSettings.ReportType, read.QuickPrintSettings.NumberOfCopies));
    }

    [Fact]
    public void A_stored_quick_print_report_that_is_not_known_reads_as_the_half_time_report()
    {
        var file = RecordedMatch.NewSettingsFile();
        // The raw store is written directly, so an unknown report name can be saved that
        // PrintManager would never write.
        RecordedMatch.SettingsStore(file).Store(new QuadeTra.LiveStats.LocalStorage.ReportsSettings.ReportsSettings
        {
            FixtureId = "f1",
            QuickPrintSettings = new QuadeTra.LiveStats.LocalStorage.ReportsSettings.QuickPrintSettings(null, "GoalOfTheMonth", 1)
        });

        // The unknown name "GoalOfTheMonth" reads back as the half-time report rather than
        // failing.
        Assert.Equal(ReportType.HalfTimeReport, new PrintManager(RecordedMatch.SettingsStore(file)).GetPrintSettings("f1").QuickPrintSettings.ReportType);
    }

    [Fact]
    public void Printing_without_a_printer_is_refused_with_a_notification_for_the_user()
    {
        var printManager = new PrintManager(RecordedMatch.SettingsStore(RecordedMatch.NewSettingsFile()));

        // A printer name of only white space counts as no printer.
        var error = Assert.Throws<ArgumentException>(() => printManager.PrintPdf(new byte[] { 1 }, " ", 1, false, PaperKind.A4));

        // The message is also placed under the notification key, so it can be shown to the user.
        Assert.Equal(error.Message, error.Data[ExceptionExtensions.NotificationMessageKey]);
    }

    [Fact]
    public void Quick_print_of_a_report_with_no_quick_print_form_fails_before_anything_is_printed()
    {
        var match = new RecordedMatch();
        match.Reports.DoQuickPrint(RecordedMatch.FixtureId, TimeSpan.Zero); // no settings yet: nothing to do
        match.PrintManager.ApplySettings(RecordedMatch.FixtureId, Settings(ReportType.Referee));

        // With the referee report chosen for quick print, DoQuickPrint throws
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => match.Reports.DoQuickPrint(RecordedMatch.FixtureId, TimeSpan.Zero));
    }
}
