/*
 * Produces and stores scoresheet reports for remote-kind games on top of a shared storage base
 * class. When reports storage is enabled, the constructor subscribes to the action log
 * aggregator's bootstrapping event. For each bootstrapping fixture, the local game is looked up,
 * and only remote-kind games get their storage state initialised through the base class. When the
 * base class asks for a report, signed game signatures are gathered and handed, with fixed English
 * language, local names format and the configured time zone, to the reports creator.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.ReportingStorage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.ReportingStorage;

public sealed class ReportsStorageService : ReportsStorageServiceBase
{
    private readonly ILocalGameRepository _localGameRepository;
    private readonly IReportsCreator _reportsCreator;
    private readonly IActionLogAggregator _actionLogAggregator;
    private readonly IGameSignatureService _gameSignatureService;
    private readonly TimeZoneInfo _timeZone;

    public ReportsStorageService(
        ILogger<ReportsStorageService> logger,
        IOptions<ReportsStorageSettings> options,
        IReportStorePublishStatusRepository reportStorePublishStatusRepository,
        ILocalGameRepository localGameRepository,
        IReportsUploadService reportsUploadService,
        IReportsCreator reportsCreator,
        IActionLogAggregator actionLogAggregator,
        IGameSignatureService gameSignatureService)
        : base(options, logger, reportStorePublishStatusRepository, reportsUploadService)
    {
        _localGameRepository = localGameRepository;
        _reportsCreator = reportsCreator;
        _actionLogAggregator = actionLogAggregator;
        _gameSignatureService = gameSignatureService;
        // Read once here, so later changes to the options value do not reach report generation.
        _timeZone = options.Value.ReportsTimeZone;

        if (options.Value.IsReportsStorageEnabled)
        {
            _actionLogAggregator.BootstrappingStarted += OnBootstrappingStarted;
        }
    }

    protected override Task<byte[]> GenerateReport(string fixtureId, string reportType,
        CancellationToken cancellationToken)
    {
        // Keeps only the type and data of each signed signature, reshaped into the report's own
        // Signature model.
        var signatures = _gameSignatureService.GetAllSignedGameSignatures(fixtureId)
            .Select(x => new Signature { Type = x.Type, Data = x.Signature.Data })
            .ToArray();

        var report = _reportsCreator.GenerateScoresheetReport(new ScoresheetReportContext
        {
            FixtureId = fixtureId,
            Language = LanguageDto.English,
            NamesFormat = NamesFormat.Local,
            Signatures = signatures,
            TimeZone = _timeZone,
        });
        // Report creation runs synchronously, so its bytes are returned in an already completed
        // task.
        return Task.FromResult(report.Bytes);
    }

    protected override void Dispose(bool disposing)
    {
        // Checks the same setting as the constructor, so the handler is removed only when it was
        // added.
        if (Options.Value.IsReportsStorageEnabled)
        {
            _actionLogAggregator.BootstrappingStarted -= OnBootstrappingStarted;
        }

        base.Dispose(disposing);
    }

    private void OnBootstrappingStarted(object? sender, BootstrapEventArgs @event)
    {
        if (!IsRemoteKind(@event.FixtureId))
        {
            return;
        }

        InitializeStorageState(@event.FixtureId);
    }

    private bool IsRemoteKind(string fixtureId)
    {
        var localGame = _localGameRepository.Get(fixtureId);
        // Fixtures the local repository does not know are treated as not remote, so no storage
        // state is set up for them.
        if (localGame is null)
        {
            return false;
        }

        return localGame.IsRemoteKind();
    }
}
