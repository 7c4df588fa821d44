/*
 * Read-only event data with a fixture id, two event sequence numbers and a finalized-game flag,
 * all fixed by the constructor.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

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
    /// <summary>
    /// The constructor stores both numbers as given, without relating them. Published 40 with
    /// registered 50 is accepted exactly as passed.
    /// </summary>
    public int LastPublishedEventSequenceNo { get; }
    public int LastRegisteredEventSequenceNo { get; }
    public bool IsFinalizedGamePublished { get; }
}
