namespace QuadeTra.LiveStats.ReportingStorage.Models;

/// <summary>
/// State of storing a fixture's report, raised with <see cref="ReportStorageStateEventArgs"/>.
/// NotStarted, Success and ReportExists are the names the hubs and the finalization coordinator
/// use for NotStored, Completed and Duplicate.
/// </summary>
public enum ReportStorageStatus
{
    NotStored,
    InProgress,
    Completed,
    Canceled,
    Failed,
    Duplicate,
    NotStarted = NotStored,
    Success = Completed,
    ReportExists = Duplicate,
}
