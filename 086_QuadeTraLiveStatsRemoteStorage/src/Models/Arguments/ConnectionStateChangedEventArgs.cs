/*
 * Read-only event data describing a fixture's new connection state. The two-argument constructor
 * leaves ErrorType and ErrorMessage null. The four-argument one chains to it first and then sets
 * both error fields.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

public sealed class ConnectionStateChangedEventArgs : EventArgs
{
    public string FixtureId { get; }

    public ConnectionState ConnectionState { get; }
    
    /// <summary>
    /// Nullable so that a change without an error can leave it unset. The four-argument constructor
    /// takes a non-nullable error type, so it always fills this in.
    /// </summary>
    public ErrorType? ErrorType { get; }

    public string ErrorMessage { get; }

    public ConnectionStateChangedEventArgs(
        string fixtureId,
        ConnectionState connectionState,
        ErrorType errorType,
        string errorMessage) : this(fixtureId, connectionState)
    {
        ErrorType = errorType;
        ErrorMessage = errorMessage;
    }

    public ConnectionStateChangedEventArgs(string fixtureId, ConnectionState connectionState)
    {
        FixtureId = fixtureId;
        ConnectionState = connectionState;
    }
}
