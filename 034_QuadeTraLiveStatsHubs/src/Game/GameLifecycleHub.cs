/*
 * Exposes SignalR hub methods that delete a game, report whether a game can be opened and take
 * over a game, each handing the work to a lifecycle manager. Each method builds a lifecycle
 * context from the request's correlation id and the caller's identifiers, and runs under its own
 * timeout token. HubException instances pass through to the caller, while any other exception is
 * logged and replaced by a localized failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.GameLifecycle.ErrorCodes;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Remote;
using QuadeTra.LiveStats.Hubs.Constants;
using QuadeTra.LiveStats.Hubs.Game.Extensions;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.Hubs.Properties;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.Game;

public sealed class GameLifecycleHub(ILogger<GameLifecycleHub> logger,
    IGameLifecycleGeneralManager gameLifecycleGeneralManager,
    IGameLifecycleRemoteManager gameLifecycleRemoteManager)
    : Hub
{
    public async Task DeleteGame(RequestMetadata requestMetadata, string fixtureId)
    {
        // The token cancels after the delete timeout and is shared by the deletability check and
        // the delete, so both calls together fall under one limit; the using disposes the source
        // when the method ends.
        using var cts = new CancellationTokenSource(TimeoutConstants.DeleteGameTimeout);
        try
        {
            var context = new GameLifecycleContext
            {
                FixtureId = fixtureId,
                CorrelationId = requestMetadata.CorrelationId,
            };

            var result = await gameLifecycleGeneralManager.CheckIsGameDeletableAsync(context, cts.Token);
            // Only a deletable result triggers the delete, and the two listed error-code cases
            // throw specific messages. A result that matches no case lets the method return
            // normally without deleting.
            switch (result)
            {
                case { Deletable: true }:
                    await gameLifecycleGeneralManager.DeleteGameAsync(context, cts.Token);
                    break;
                case { ErrorCode: GameDeleteErrorCode.RemoteDataStoreGameIsNotFinalized or GameDeleteErrorCode.RemoteDataStoreGameDoesNotExist }:
                    throw HubHelper.Failure(Resources.GameLifeCycle_CouldNotDeleteGameWhichNotBackedUp);
                case { ErrorCode: GameDeleteErrorCode.RemoteDataStoreGameIsNotVerified }:
                    throw HubHelper.Failure(Resources.GameLifeCycle_CouldNotVerifyGameStateInTheCloud);
            }
        }
        catch (Exception ex) when (ex is not HubException)
        {
            // Cancellation exceptions raised after the timeout are not HubExceptions, so they also
            // end up here and reach the client as the generic failure.
            logger.LogError(ex, "[{fixtureId}] Error while deleting game.", fixtureId);
            throw HubHelper.Failure(Resources.GameLifeCycle_CouldNotVerifyGameState);
        }
    }

    public async Task<GameOpenStatus> CheckGameOpenStatusAsync(RequestMetadata requestMetadata,
        GameStreamContext context)
    {
        using var cts = new CancellationTokenSource(TimeoutConstants.GameOpenStatusTimeout);
        try
        {
            // The stream key and external-feed flag are copied into the manager's stream context
            // together with the correlation id.
            var status = await gameLifecycleGeneralManager.CheckGameOpenStatusAsync(new GameLifecycleStreamContext
            {
                StreamKey = context.StreamKey,
                CorrelationId = requestMetadata.CorrelationId,
                ExternalFeed = context.ExternalFeed,
            }, cts.Token);
            return status.ToHubModel();
        }
        catch (Exception ex) when (ex is not HubException)
        {
            logger.LogError(ex, "[{streamKey}] Error while deleting game.", context.StreamKey);
            throw HubHelper.Failure(Resources.GameLifeCycle_CouldNotVerifyGameState);
        }
    }

    public async Task TakeOverGameAsync(RequestMetadata requestMetadata, GameStreamContext context)
    {
        using var cts = new CancellationTokenSource(TimeoutConstants.GameTakeoverTimeout);
        try
        {
            // Takeover goes through the remote manager, unlike the other two methods, and returns
            // nothing; success shows only as the absence of an exception.
            await gameLifecycleRemoteManager.TakeOverGameAsync(new GameLifecycleStreamContext
            {
                StreamKey = context.StreamKey,
                CorrelationId = requestMetadata.CorrelationId,
                ExternalFeed = context.ExternalFeed,
            }, cts.Token);
        }
        catch (Exception ex) when (ex is not HubException)
        {
            logger.LogError(ex, "[{streamKey}] Error while taking over the game.", context.StreamKey);
            throw HubHelper.Failure(Resources.GameLifeCycle_CouldNotTakeOverTheGame);
        }
    }
}
