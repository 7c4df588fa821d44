/*
 * Event payload identifying, by its read-only fixture id, a fixture whose metadata was updated.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public sealed class MetadataUpdatedEventArgs : EventArgs
{
    public MetadataUpdatedEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    public string FixtureId { get; }
}
