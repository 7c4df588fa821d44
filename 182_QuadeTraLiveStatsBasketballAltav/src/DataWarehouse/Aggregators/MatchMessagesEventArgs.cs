/*
 * Bundles a batch of match messages for one fixture with the current match state and last sequence
 * id, and passes the fixture id to the MatchEventArgs base.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Aggregators
{
    public class MatchMessagesEventArgs : MatchEventArgs
    {
        public MatchMessagesEventArgs(string fixtureId, MessageBase[] matchMessages, MatchStateDto currentMatchState, int lastSequenceId) : base(fixtureId)
        {
            LastSequenceId = lastSequenceId;
            CurrentMatchState = currentMatchState;
            // The array reference is stored as passed, not copied.
            MatchMessages = matchMessages;
        }

        public MatchStateDto CurrentMatchState { get; }

        public int LastSequenceId { get; }

        public MessageBase[] MatchMessages { get; }
    }
}
