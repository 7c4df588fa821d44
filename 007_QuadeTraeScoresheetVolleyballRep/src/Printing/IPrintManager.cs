namespace QuadeTra.eScoresheet.Volleyball.Reporting.Printing;

public interface IPrintManager
{
    /// <summary>
    /// Gets the reporting settings.
    /// </summary>
    /// <returns>Returns ReportSettings</returns>
    ReportSettings GetReportingSettings(string fixtureId);

    /// <summary>
    ///  Print the pdf with the default settings.
    /// </summary>
    void QuickPrintPdf(string fixtureId, byte[] pdfBytes);

    /// <summary>
    ///  Print the pdf with the desired printer and number of copies.
    /// </summary>
    /// <param name="pdfBytes">Report pdf as a byte array</param>
    void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided);
}
