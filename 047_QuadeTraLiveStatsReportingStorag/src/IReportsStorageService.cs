/*
 * Contract for generating and storing a report for a fixture, and for cancelling that storing by
 * fixture and correlation id.
 */
namespace QuadeTra.LiveStats.ReportingStorage;

public interface IReportsStorageService
{
    Task GenerateAndStoreReport(string fixtureId, string reportType, Guid correlationId, CancellationToken cancellationToken);

    void CancelReportStoring(string fixtureId, Guid correlationId);
}
