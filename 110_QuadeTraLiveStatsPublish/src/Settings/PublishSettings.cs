/*
 * Per-type publish options: the lead time before game start, which is zero when absent, and
 * whether the service runs, which counts as disabled when absent; both maps start out empty.
 */
namespace QuadeTra.LiveStats.Publish.Settings;

using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Publish.Models;

public sealed record PublishSettings
{
    public IReadOnlyDictionary<PublishType, TimeSpan> PublishTimesBeforeGameStart { get; init; }
        = new Dictionary<PublishType, TimeSpan>();

    public IReadOnlyDictionary<PublishType, bool> ArePublishServicesEnabled { get; init; }
        = new Dictionary<PublishType, bool>();
}
