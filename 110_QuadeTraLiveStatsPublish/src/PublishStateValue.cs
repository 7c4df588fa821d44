/*
 * Per-fixture aggregate holding one PublishState for each PublishType, plus game-start facts that
 * callers set. The constructor fills in every enum member and takes its lead time from settings,
 * or zero when none is given, so a lookup by a defined type always succeeds. Readiness combines
 * the inherited rebootstrap flag with IsGameStarted and GameStartTimeUtc.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Publish.Models;

namespace QuadeTra.LiveStats.Publish;

public sealed class PublishStateValue : AggregatedValueBase
{
    public bool IsGameStarted { get; set; }

    public bool IsGameFinalized { get; set; }

    public DateTime? GameStartTimeUtc { get; set; }

    private readonly Dictionary<PublishType, PublishState> _publishStates = new();

    public PublishStateValue(
        string fixtureId,
        IReadOnlyDictionary<PublishType, TimeSpan> publishTimesBeforeGameStart,
        bool isPostGameEdit,
        bool isReStreaming,
        bool isGameTakeover)
    {
        FixtureId = fixtureId;
        IsPostGameEdit = isPostGameEdit;
        IsReStreaming = isReStreaming;
        IsGameTakeover = isGameTakeover;
        foreach (var type in Enum.GetValues<PublishType>())
        {
            // A zero lead time means the start window opens only after the start time has passed.
            var isDefined = publishTimesBeforeGameStart.TryGetValue(type, out var timeBeforeGameStart);
            _publishStates.Add(type, isDefined
                ? new PublishState(timeBeforeGameStart, isPostGameEdit, isReStreaming, isGameTakeover)
                : new PublishState(TimeSpan.Zero, isPostGameEdit, isReStreaming, isGameTakeover));
        }
    }

    public bool IsPostGameEdit { get; }
    public bool IsReStreaming { get; }
    public bool IsGameTakeover { get; }

    public TimeSpan? GetTimeToGameStart()
    {
        if (GameStartTimeUtc == null)
        {
            return null;
        }

        // Negative once the start time is past; SchedulePublish subtracts the lead time from this
        // value to get its delay.
        return GameStartTimeUtc.Value - DateTime.UtcNow;
    }

    public IPublishState GetPublishState(PublishType publishType)
    {
        return _publishStates[publishType];
    }

    public bool IsPublishReady(PublishType publishType)
    {
        return _publishStates[publishType].IsPublishReady(IsRebootstrapping, IsGameStarted, GameStartTimeUtc);
    }

    public void EnablePublish(PublishType publishType)
    {
        _publishStates[publishType].IsEnabled = true;
    }

    public void DisablePublish(PublishType publishType)
    {
        _publishStates[publishType].IsEnabled = false;
    }

    public void SetPublishable(PublishType publishType, bool isPublishable)
    {
        _publishStates[publishType].IsPublishable = isPublishable;
    }
}
