/*
 * Per-type publish state with the lead time and the post-game-edit, re-streaming and takeover
 * flags fixed at construction, while the enabled and publishable flags can change only inside the
 * assembly. Readiness combines the rebootstrap flag, game start and the lead-time window.
 */
using System;

namespace QuadeTra.LiveStats.Publish.Models;

public sealed class PublishState : IPublishState
{
    public bool IsEnabled { get; internal set; }
    public bool IsPublishable { get; internal set; }
    public bool IsPostGameEdit { get; }
    public bool IsReStreaming { get; }
    public bool IsGameTakeover { get; }
    public TimeSpan PublishTimeBeforeGameStart { get; }

    public PublishState(TimeSpan publishTimeBeforeGameStart, bool isPostGameEdit, bool isReStreaming, bool isGameTakeover)
    {
        PublishTimeBeforeGameStart = publishTimeBeforeGameStart;
        IsPostGameEdit = isPostGameEdit;
        IsReStreaming = isReStreaming;
        IsGameTakeover = isGameTakeover;
    }

    public bool IsTimeForPublishStart(DateTime? gameStartTimeUtc)
    {
        // Example: a 30-minute lead and a start 20 minutes away gives start < now + 30 min, so
        // this is true. An unknown start time is never time to publish.
        return gameStartTimeUtc != null && gameStartTimeUtc.Value < DateTime.UtcNow + PublishTimeBeforeGameStart;
    }

    public bool IsPublishReady(
        bool isRebootstrapping,
        bool isGameStarted,
        DateTime? gameStartTimeUtc)
    {
        return !isRebootstrapping && (isGameStarted || IsTimeForPublishStart(gameStartTimeUtc));
    }
}
