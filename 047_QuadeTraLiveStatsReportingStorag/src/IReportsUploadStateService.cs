/*
 * Contract exposing an event that carries a fixture's report upload progress.
 */
using QuadeTra.LiveStats.ReportingStorage.Models;

namespace QuadeTra.LiveStats.ReportingStorage;

public interface IReportsUploadStateService
{
    event EventHandler<ReportUploadProgressEventArgs>? UploadProgressChanged;
}
