/*
 * Event payload carrying only the id of the fixture whose remote publish state it concerns.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public sealed class RemoteDataStorePublishStateEventArgs : EventArgs
{
    public RemoteDataStorePublishStateEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    public string FixtureId { get; }
}
