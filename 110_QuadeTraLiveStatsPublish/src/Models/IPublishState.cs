/*
 * Read-only view of one publish type's flags for a fixture, and how early before game start it may
 * begin.
 */
using System;

namespace QuadeTra.LiveStats.Publish.Models;

public interface IPublishState
{
    bool IsEnabled { get; }
    bool IsPublishable { get; }
    bool IsPostGameEdit { get; }
    bool IsReStreaming { get; }
    bool IsGameTakeover { get; }
    TimeSpan PublishTimeBeforeGameStart { get; }
}
