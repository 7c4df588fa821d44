/*
 * Immutable event payload reporting a fixture's publish progress: the last published and last
 * registered event sequence numbers, and whether the finalized game has been published.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public sealed class PublishStatusChangedEventArgs : EventArgs
{
    public PublishStatusChangedEventArgs(
        string fixtureId,
        int lastPublishedEventSequenceNo,
        int lastRegisteredEventSequenceNo,
        bool isFinalizedGamePublished)
    {
        FixtureId = fixtureId;
        LastPublishedEventSequenceNo = lastPublishedEventSequenceNo;
        LastRegisteredEventSequenceNo = lastRegisteredEventSequenceNo;
        IsFinalizedGamePublished = isFinalizedGamePublished;
    }

    public string FixtureId { get; }

    public int LastPublishedEventSequenceNo { get; }

    /// <summary>
    /// The constructor stores both sequence numbers as given, without checking their order or
    /// range.
    /// </summary>
    public int LastRegisteredEventSequenceNo { get; }

    public bool IsFinalizedGamePublished { get; }
}
