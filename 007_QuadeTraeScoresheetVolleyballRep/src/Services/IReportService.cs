/*
 * Declares report operations: building a fixture's scoresheet PDF, saving report bytes under a
 * name, and printing report bytes.
 */
namespace QuadeTra.eScoresheet.Volleyball.Reporting.Services;

public interface IReportService
{
    Task<ReportBytes> CreateScoresheetPdf(string fixtureId);
    Task<string> SaveReport(byte[] data, string name);
    void PrintReport(byte[] data, string printerName, int numberOfCopies, bool twoSided);
}
