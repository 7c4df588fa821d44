/*
 * Decides whether a game may be deleted and removes its locally stored data. Delete clears every
 * per-fixture store keyed by the fixture id, and clears two of them only when settings enable
 * them. CheckIsGameDeletableAsync allows deletion outright unless restrictions are on. Under
 * restriction, empty, manual or unstarted local games pass, and other games pass only if the
 * remote data store reports them as existing and finalized, when that check is required. Any
 * failure of the remote check blocks deletion with its own error code.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameLifecycle.ErrorCodes;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.LocalStorage.LiveScoreboard;
using QuadeTra.LiveStats.LocalStorage.Officials;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.Signatures;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.GameLifecycle.Services;

public sealed class GameLifecycleDeleteService
(
    ILogger<GameLifecycleDeleteService> logger,
    IOptions<GameDeleteSettings> options,
    IGameLifecycleRemoteDataStoreTracker gameLifecycleRemoteDataStoreTracker,
    IEventStore eventStore,
    ILocalGameRepository localGameRepository,
    IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
    IRemoteStorePublishStatusRepository remoteStorePublishStatusRepository,
    ILiveStreamPublishStatusRepository liveStreamPublishStatusRepository,
    IRemotePublisherPublishStatusRepository remotePublisherPublishStatusRepository,
    IDataPlatformSubscriberStatusRepository dataPlatformSubscriberStatusRepository,
    IStreamingSettingsRepository streamingSettingsRepository,
    IReportsSettingsRepository reportsSettingsRepository,
    ISignatureRepository signatureRepository,
    IRefereeSignOffRepository refereeSignOffRepository,
    IReportStorePublishStatusRepository reportStorePublishStatusRepository,
    IReportSettingsRepository reportSettingsRepository,
    ILiveScoreboardSettingsRepository liveScoreboardSettingsRepository
) : IGameLifecycleDeleteService
{
    /// <summary>
    /// Deletes run in sequence with no exception handling, so a store that throws stops the calls
    /// after it and leaves those stores' data in place.
    /// </summary>
    public void Delete(GameLifecycleContext context)
    {
        string fixtureId = context.FixtureId;
        eventStore.Delete(fixtureId);
        localGameRepository.Delete(fixtureId);
        inVenueFeedSettingsRepository.Delete(fixtureId);
        remoteStorePublishStatusRepository.Delete(fixtureId);
        liveStreamPublishStatusRepository.Delete(fixtureId);
        remotePublisherPublishStatusRepository.Delete(fixtureId);
        dataPlatformSubscriberStatusRepository.Delete(fixtureId);
        streamingSettingsRepository.Delete(fixtureId);
        reportsSettingsRepository.Delete(fixtureId);
        signatureRepository.Delete(fixtureId);
        reportSettingsRepository.Delete(fixtureId);
        liveScoreboardSettingsRepository.Delete(fixtureId);

        // These two stores are cleared only when enabled in settings; otherwise their records for
        // the fixture are left untouched.
        if (options.Value.IsReportStorePublishStatusRepositoryEnabled)
        {
            reportStorePublishStatusRepository.Delete(fixtureId);
        }

        if (options.Value.IsRefereeSignOffRepositoryEnabled)
        {
            refereeSignOffRepository.Delete(fixtureId);
        }
    }

    /// <summary>
    /// The result is Delete unless restricted, and even under restriction it is Delete when the
    /// remote check is disabled, so only the remote check can block deletion.
    /// </summary>
    public async Task<GameDeleteResult> CheckIsGameDeletableAsync
    (
        GameLifecycleContext context,
        CancellationToken cancellationToken
    )
    {
        if (options.Value.IsRestricted is false)
        {
            return GameDeleteResult.Delete;
        }

        LocalGame localGame = localGameRepository.Get(context.FixtureId);

        // Games with no local data, manual games and games not yet started need no remote
        // verification.
        if (localGame.IsEmpty() || localGame.IsManualKind() || localGame.IsNotStarted())
        {
            return GameDeleteResult.Delete;
        }

        if (options.Value.IsRemoteDataStoreCheckRequired)
        {
            return await CheckRemoteDataStoreStatusAsync(context, cancellationToken);
        }

        return GameDeleteResult.Delete;
    }

    /// <summary>
    /// Maps the tracker's answer to a result: deletion is allowed only when Exists and IsFinalized
    /// are both true.
    /// </summary>
    private async Task<GameDeleteResult> CheckRemoteDataStoreStatusAsync
    (
        GameLifecycleContext context,
        CancellationToken cancellationToken
    )
    {
        string fixtureId = context.FixtureId;

        try
        {
            GameLockStatusResult remoteStatus = await gameLifecycleRemoteDataStoreTracker
                .CheckGameStatusAsync(context, cancellationToken);

            if (remoteStatus is { Exists: true, IsFinalized: true })
            {
                logger.LogInformation("[{fixtureId}] Game is deletable due remote data store check.", fixtureId);

                return GameDeleteResult.Delete;
            }

            logger.LogInformation("[{fixtureId}] Game is not deletable due remote data store check.", fixtureId);

            // The error code follows IsFinalized first: Exists false with IsFinalized false gives
            // RemoteDataStoreGameIsNotFinalized, and only Exists false with IsFinalized true gives
            // RemoteDataStoreGameDoesNotExist. With the disabled tracker, every game reaching this
            // check lands in the first case.
            return new()
            {
                Deletable = false,
                ErrorCode = !remoteStatus.IsFinalized
                    ? GameDeleteErrorCode.RemoteDataStoreGameIsNotFinalized
                    : GameDeleteErrorCode.RemoteDataStoreGameDoesNotExist,
            };
        }
        catch (Exception exception)
        {
            // Any exception, including cancellation of the token, becomes a not-deletable result
            // with RemoteDataStoreGameIsNotVerified instead of propagating.
            logger.LogError
            (
                exception,
                "[{fixtureId}] Error while checking remote data store status. Game is not deletable.",
                fixtureId
            );

            return new()
            {
                Deletable = false,
                ErrorCode = GameDeleteErrorCode.RemoteDataStoreGameIsNotVerified
            };
        }
    }
}
