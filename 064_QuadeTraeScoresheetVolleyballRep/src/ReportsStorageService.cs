/*
 * Generates scoresheet PDF reports for remote games and hands them to the base class's storage
 * workflow. When reports storage is enabled in settings, the constructor subscribes to the shared
 * action aggregator's bootstrapping and match-finalized events. Bootstrapping of a remote fixture
 * initializes its storage state, and finalizing a remote match starts report generation and
 * storage on a background task. Fixtures missing from the local repository, or not of the remote
 * kind, are ignored by both handlers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using QuadeTra.eScoresheet.Volleyball.Reporting;
using QuadeTra.eScoresheet.Volleyball.Reporting.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.LiveStats.ReportingStorage.Settings;

namespace QuadeTra.eScoresheet.Volleyball.ReportingStorage;

public sealed class ReportsStorageService : ReportsStorageServiceBase
{
    private readonly IReportService _reportService;
    private readonly ILocalGameRepository _localGameRepository;

    public ReportsStorageService(
        IOptions<ReportsStorageSettings> options,
        ILogger<ReportsStorageService> logger,
        IReportStorePublishStatusRepository reportStorePublishStatusRepository,
        IReportService reportService,
        ISharedActionAggregator sharedActionAggregator,
        ILocalGameRepository localGameRepository,
        IReportsUploadService reportsUploadService)
        : base(options, logger, reportStorePublishStatusRepository,reportsUploadService)
    {
        _reportService = reportService;
        _localGameRepository = localGameRepository;

        // When storage is disabled, no handlers are attached, so this class never triggers
        // generation or storage.
        if (options.Value.IsReportsStorageEnabled)
        {
            sharedActionAggregator.BootstrappingStarted += HandleBootstrappingStarted;
            sharedActionAggregator.MatchEvents.MatchFinalized += HandleMatchFinalized;
        }
    }

    /// <summary>
    /// Ignores reportType and cancellationToken: it always builds the scoresheet PDF for the
    /// fixture and returns its raw bytes.
    /// </summary>
    protected override async Task<byte[]> GenerateReport(string fixtureId, string reportType, CancellationToken cancellationToken)
    {
        var report = await _reportService.CreateScoresheetPdf(fixtureId);
        return report.Bytes;
    }

    private void HandleMatchFinalized(object sender, BaseEventArgs @event)
    {
        if (!IsRemoteGame(@event.FixtureId))
        {
            return;
        }

        // The handler returns at once without awaiting the task, which runs with
        // CancellationToken.None, so nothing here can cancel it.
        _ = Task.Run(async () => await GenerateAndStoreReport(@event.FixtureId, ReportType.Scoresheet.ToString(), @event.CorrelationId, CancellationToken.None));
    }

    private void HandleBootstrappingStarted(BootstrappingStatusEventArgs @event)
    {
        if (!IsRemoteGame(@event.FixtureId))
        {
            return;
        }
        
        InitializeStorageState(@event.FixtureId);
    }
    
    /// <summary>
    /// An unknown fixture counts as not remote.
    /// </summary>
    private bool IsRemoteGame(string fixtureId)
    {
        var game = _localGameRepository.Get(fixtureId);
        if (game is null)
        {
            return false;
        }

        return game.GameKind == GameKind.Remote;
    }
}
