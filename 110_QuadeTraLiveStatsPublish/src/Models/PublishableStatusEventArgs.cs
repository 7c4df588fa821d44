/*
 * Event data for a change in whether a fixture's publish type may publish; the init setters let an
 * object initializer override the constructor values.
 */
using System;

namespace QuadeTra.LiveStats.Publish.Models;

public sealed class PublishableStatusEventArgs : EventArgs
{
    public string FixtureId { get; init; }

    public PublishType PublishType { get; init; }

    public bool IsPublishable { get; init; }

    public PublishableStatusEventArgs(string fixtureGsId, PublishType publishType, bool isPublishable)
    {
        FixtureId = fixtureGsId;
        PublishType = publishType;
        IsPublishable = isPublishable;
    }
}
