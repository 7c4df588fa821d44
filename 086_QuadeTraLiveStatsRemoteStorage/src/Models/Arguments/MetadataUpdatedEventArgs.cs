/*
 * Event data carrying only a fixture id, set once at construction.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

public sealed class MetadataUpdatedEventArgs : EventArgs
{
    public string FixtureId { get; }

    public MetadataUpdatedEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }
}
