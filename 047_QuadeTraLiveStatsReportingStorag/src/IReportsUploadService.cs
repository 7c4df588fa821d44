/*
 * Contract for uploading a report stream for a fixture and report type, with cancellation.
 */
namespace QuadeTra.LiveStats.ReportingStorage;

public interface IReportsUploadService
{
    Task UploadReportAsync(string fixtureId, string reportType, Stream stream, Guid correlationId, CancellationToken cancellationToken);
}
