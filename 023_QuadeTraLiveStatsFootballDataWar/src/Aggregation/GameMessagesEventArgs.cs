/*
 * Event argument types that carry a fixture identifier and, in the derived type, a batch of match
 * messages, a game-state snapshot and the last sequence id. All of these are set once in the
 * constructor and exposed read-only.
 */
namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    using System;
    using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

    public class GameEventArgs : EventArgs
    {
        public GameEventArgs(string fixtureId)
        {
            this.FixtureId = fixtureId;
        }

        /// <summary>
        /// Gets the identifier of the match
        /// </summary>
        public string FixtureId { get; }
    }

    public class GameMessagesEventArgs : GameEventArgs
    {
        /// <summary>
        /// Gets the current snapshot of the game
        /// </summary>
        public GameStateDto CurrentGameState { get; }
        public int LastSequenceId { get; }
        public MessageBase[] MatchMessages { get; }

        public GameMessagesEventArgs(string fixtureId, MessageBase[] matchMessages, GameStateDto currentGameState, int lastSequenceId)
            : base(fixtureId)
        {
            // The array is stored without copying, so the event holds the caller's array and
            // reflects any later writes to it.
            MatchMessages = matchMessages;
            CurrentGameState = currentGameState;
            LastSequenceId = lastSequenceId;
        }
    }
}
