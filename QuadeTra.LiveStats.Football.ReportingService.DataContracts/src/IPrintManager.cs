namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// Keeps each fixture's print settings and prints reports with them.
    /// </summary>
    public interface IPrintManager : IPrintSettingsProvider
    {
        void ApplySettings(string fixtureId, FixturePrintAndReportSettings settings);

        void QuickPrintPdf(string fixtureId, byte[] pdfBytes);

        void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided, PaperKind paperKind);
    }
}
