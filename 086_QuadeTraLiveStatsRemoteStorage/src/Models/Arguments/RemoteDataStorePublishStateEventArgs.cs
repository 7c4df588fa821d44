/*
 * Event data carrying only a fixture id, fixed at construction and read-only afterward.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

public sealed class RemoteDataStorePublishStateEventArgs : EventArgs
{
    public string FixtureId { get; }

    public RemoteDataStorePublishStateEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }
}
