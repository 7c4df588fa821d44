/*
 * Event data for a publish failure: the fixture, the publish type it concerns and a message, all
 * fixed at construction.
 */
using System;

namespace QuadeTra.LiveStats.Publish.Models;

public sealed class PublishErrorEventArgs : EventArgs
{
    public string FixtureId { get; }

    public PublishType PublishType { get; }

    public string Message { get; }

    public PublishErrorEventArgs(string fixtureId, PublishType publishType, string message)
    {
        FixtureId = fixtureId;
        PublishType = publishType;
        Message = message;
    }
}
