/*
 * Immutable event payload reporting a fixture's new connection state, optionally with an error
 * type and message.
 */
using System;

using QuadeTra.LiveStats.RemoteStorage.Models;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public sealed class ConnectionStateChangedEventArgs : EventArgs
{
    /// <summary>
    /// Chains to the two-argument constructor to set the fixture and state, then adds the error
    /// details.
    /// </summary>
    public ConnectionStateChangedEventArgs(string fixtureId, ConnectionState connectionState, ErrorType errorType, string errorMessage)
        : this(fixtureId, connectionState)
    {
        ErrorType = errorType;
        ErrorMessage = errorMessage;
    }

    public ConnectionStateChangedEventArgs(string fixtureId, ConnectionState connectionState)
    {
        FixtureId = fixtureId;
        ConnectionState = connectionState;
    }

    public string FixtureId { get; }

    public ConnectionState ConnectionState { get; }

    /// <summary>
    /// Stays null when the two-argument constructor is used, as does ErrorMessage.
    /// </summary>
    public ErrorType? ErrorType { get; }

    public string ErrorMessage { get; }
}
