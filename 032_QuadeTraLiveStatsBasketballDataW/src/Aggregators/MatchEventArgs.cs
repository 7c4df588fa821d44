/*
 * Event arguments that name a match by fixture id, plus a subclass that also carries match
 * messages, the current match state and the last sequence id.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

public class MatchEventArgs : EventArgs
{
    public MatchEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }
    public string FixtureId { get; }
}

public class MatchMessagesEventArgs : MatchEventArgs
{
    public MatchStateDto CurrentMatchState { get; }

    public int LastSequenceId { get; }

    /// <summary>
    /// The array reference passed to the constructor is stored as it is.
    /// </summary>
    public MessageBase[] MatchMessages { get; }

    public MatchMessagesEventArgs(string fixtureId, MessageBase[] matchMessages, MatchStateDto currentMatchState, int lastSequenceId)
        : base(fixtureId)
    {
        LastSequenceId = lastSequenceId;
        CurrentMatchState = currentMatchState;
        MatchMessages = matchMessages;
    }
}
