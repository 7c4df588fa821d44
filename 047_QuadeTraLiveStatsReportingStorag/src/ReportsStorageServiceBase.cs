/*
 * Generates a report for a fixture through a subclass and uploads it through the upload service,
 * reporting each stage as a StorageStateChanged event. GenerateAndStoreReport skips fixtures the
 * repository marks as published. It registers one cancellation source per fixture in _storages, so
 * only one store runs per fixture and CancelReportStoring can stop it. It then retries the whole
 * upload on ReportUploadException with capped exponential backoff. On success it marks the fixture
 * as published; on failure the exception type picks the Canceled, Duplicate or Failed status, and
 * finally removes and disposes the fixture's source.
 */
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.ReportingStorage.Exceptions;
using QuadeTra.LiveStats.ReportingStorage.Models;
using QuadeTra.LiveStats.ReportingStorage.Properties;
using QuadeTra.LiveStats.ReportingStorage.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.ReportingStorage;

public abstract class ReportsStorageServiceBase : IReportsStorageService, IReportsStorageStateService, IDisposable
{
    protected readonly IOptions<ReportsStorageSettings> Options;
    protected readonly ILogger<ReportsStorageServiceBase> Logger;
    protected readonly IReportStorePublishStatusRepository ReportStorePublishStatusRepository;
    protected readonly IReportsUploadService ReportsUploadService;

    private readonly AsyncRetryPolicy _policy;
    /// <summary>
    /// Keyed by fixture id. An entry exists only while that fixture's store runs, and its token is
    /// what CancelReportStoring and Dispose cancel.
    /// </summary>
    private readonly ConcurrentDictionary<string, CancellationTokenSource> _storages = new();

    protected ReportsStorageServiceBase(
        IOptions<ReportsStorageSettings> options,
        ILogger<ReportsStorageServiceBase> logger,
        IReportStorePublishStatusRepository reportStorePublishStatusRepository,
        IReportsUploadService reportsUploadService)
    {
        Options = options;
        Logger = logger;
        ReportStorePublishStatusRepository = reportStorePublishStatusRepository;
        ReportsUploadService = reportsUploadService;
        _policy = CreatePolicy();
    }

    public event EventHandler<ReportStorageStateEventArgs>? StorageStateChanged;

    public async Task GenerateAndStoreReport(string fixtureId, string reportType, Guid correlationId, CancellationToken cancellationToken)
    {
        // An already published fixture returns without raising any event, so no InProgress status
        // is sent for it.
        if (IsReportPublished(fixtureId))
        {
            return;
        }

        // Set only after StartStore succeeds, so a call rejected as a duplicate never removes the
        // other call's entry in finally.
        bool storeStarted = false;
        try
        {
            RaiseStorageStateChanged(fixtureId, ReportStorageStatus.InProgress);

            // Throws InvalidOperationException if a store is already running for this fixture. The
            // catch-all block turns that into Failed, and the running store's entry is left in
            // place.
            var cts = StartStore(fixtureId, cancellationToken);
            storeStarted = true;
            // The linked token also fires after ReportsStorageTimeout, so slow generation or
            // upload, retries and backoff waits included, ends as Canceled rather than Failed.
            byte[] report = await GenerateReport(fixtureId, reportType, cts.Token);

            Logger.LogInformation("[{fixtureId}] Storing report...", fixtureId);

            // Only ReportUploadException is retried, so each retry reruns the full create, parts
            // and complete sequence. The upload service turns most errors into that type, but a
            // conflict arrives as ReportAlreadyExistsException and is not retried.
            await _policy.ExecuteAsync(
                async _ =>
                {
                    // A new MemoryStream is made on every attempt, so each retry reads the report
                    // from its start.
                    await ReportsUploadService.UploadReportAsync(
                        fixtureId,
                        reportType,
                        new MemoryStream(report),
                        correlationId,
                        cts.Token);
                },
                cts.Token);

            // Marking the fixture as published here makes later calls return at the first check
            // and makes InitializeStorageState report Completed.
            ReportStorePublishStatusRepository.Store(new ReportStorePublishStatus
            {
                FixtureId = fixtureId,
                IsPublished = true,
            });

            RaiseStorageStateChanged(fixtureId, ReportStorageStatus.Completed);
        }
        catch (OperationCanceledException exception)
        {
            Logger.LogWarning(exception, "[{fixtureId}] Report storage canceled.", fixtureId);

            RaiseStorageStateChanged(fixtureId, ReportStorageStatus.Canceled);
        }
        catch (ReportAlreadyExistsException exception)
        {
            Logger.LogError(exception, "[{fixtureId}] Error while storing report. Report already exists.", fixtureId);

            RaiseStorageStateChanged(fixtureId, ReportStorageStatus.Duplicate, Resource.Error_AlreadyExists);
        }
        catch (Exception exception)
        {
            Logger.LogError(exception, "[{fixtureId}] Error while storing report.", fixtureId);

            RaiseStorageStateChanged(fixtureId, ReportStorageStatus.Failed);
        }
        finally
        {
            if (storeStarted)
            {
                EndStore(fixtureId);
            }
        }
    }

    public void CancelReportStoring(string fixtureId, Guid correlationId)
    {
        // Unknown fixtures and stores already being canceled are ignored, so repeated cancel
        // requests do nothing.
        if (!_storages.TryGetValue(fixtureId, out CancellationTokenSource? cts) ||
            cts.IsCancellationRequested)
        {
            return;
        }

        Logger.LogInformation("[{fixtureId}] Cancelling report storing.", fixtureId);

        cts.Cancel();
    }

    protected void InitializeStorageState(string fixtureId)
    {
        // Sends the starting status for a fixture: Completed if the repository marks it as
        // published, otherwise NotStored.
        RaiseStorageStateChanged(fixtureId, IsReportPublished(fixtureId) ? ReportStorageStatus.Completed : ReportStorageStatus.NotStored);
    }

    protected abstract Task<byte[]> GenerateReport(string fixtureId, string reportType, CancellationToken cancellationToken);

    protected void RaiseStorageStateChanged(string fixtureId, ReportStorageStatus reportUploadStatus, string? reportUploadStatusMessage = null)
    {
        StorageStateChanged?.Invoke(this, new ReportStorageStateEventArgs
        {
            FixtureId = fixtureId,
            Status = reportUploadStatus,
            Message = reportUploadStatusMessage,
        });
    }

    protected bool IsReportPublished(string fixtureId)
    {
        ReportStorePublishStatus? status = ReportStorePublishStatusRepository.Get(fixtureId);
        return status is not null && status.IsPublished;
    }

    private CancellationTokenSource StartStore(string fixtureId, CancellationToken cancellationToken)
    {
        if (_storages.ContainsKey(fixtureId))
        {
            Logger.LogError("[{fixtureId}] Report storing is already in progress.", fixtureId);
            throw new InvalidOperationException("Report storing is in progress.");
        }

        // createCTS() is evaluated before the call as the value to add. If an entry appeared after
        // the check, the update delegate replaces it with another fresh source.
        return _storages.AddOrUpdate(
            fixtureId,
            createCTS(),
            (_, __) => createCTS());

        CancellationTokenSource createCTS()
        {
            // Linked to the caller's token, so the store cancels when the caller cancels, when
            // CancelReportStoring runs, or when the timeout elapses.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(Options.Value.ReportsStorageTimeout);
            return cts;
        }
    }

    private void EndStore(string fixtureId)
    {
        // TryRemove leaves cts null when Dispose has already cleared the map, so a source is not
        // disposed twice here.
        _storages.TryRemove(fixtureId, out var cts);
        cts?.Dispose();
    }

    private AsyncRetryPolicy CreatePolicy()
    {
        return Policy
            .Handle<ReportUploadException>()
            .WaitAndRetryAsync(
                retryCount: Options.Value.MaxRetries,
                sleepDurationProvider: retryAttempt =>
                {
                    // Backoff doubles from one second: attempts 1, 2, 3 and 4 wait 1, 2, 4 and 8
                    // seconds. With a MaxRetryInterval of 5 seconds they wait 1, 2, 4 and 5.
                    var time = Math.Pow(2, retryAttempt - 1);
                    var maxRetryInterval = Options.Value.MaxRetryInterval.TotalSeconds;
                    return TimeSpan.FromSeconds(time > maxRetryInterval ? maxRetryInterval : time);
                });
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Cancels every running store before disposing its source, then empties the map so
            // later EndStore calls find nothing to dispose.
            foreach (var cts in _storages.Select(x => x.Value))
            {
                cts.Cancel();
                cts.Dispose();
            }

            _storages.Clear();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
