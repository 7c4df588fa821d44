/*
 * Contract exposing an event that carries a fixture's report storage state.
 */
using QuadeTra.LiveStats.ReportingStorage.Models;

namespace QuadeTra.LiveStats.ReportingStorage;

public interface IReportsStorageStateService
{
    event EventHandler<ReportStorageStateEventArgs>? StorageStateChanged;
}
