/*
 * Holds the lead time and the flags for one connection type of one feed. IsEnabled and IsCovered
 * can only be set within the assembly, through ConnectionStateValue, and the time helpers derive
 * the connection window from a given game start time.
 */
using System;
using QuadeTra.LiveStats.Connection.Interfaces;

namespace QuadeTra.LiveStats.Connection.Models
{
    public sealed class ConnectionState : IConnectionState
    {
        public ConnectionState(TimeSpan connectionTimeBeforeGameStart, bool isPostGameEdit, bool isReStreaming, bool isGameTakeover)
        {
            ConnectionTimeBeforeGameStart = connectionTimeBeforeGameStart;
            IsPostGameEdit = isPostGameEdit;
            IsReStreaming = isReStreaming;
            IsGameTakeover = isGameTakeover;
        }

        /// <summary>
        /// Set by ConnectionStateValue.Enable and Disable. Schedule skips starting while this is
        /// true.
        /// </summary>
        public bool IsEnabled { get; internal set; }

        /// <summary>
        /// Written through the coverage callbacks that the aggregator passes to derived classes.
        /// While it is false, neither Schedule nor Stop acts.
        /// </summary>
        public bool IsCovered { get; internal set; }

        public bool IsPostGameEdit { get; }
        public bool IsReStreaming { get; }
        public bool IsGameTakeover { get; }
        public TimeSpan ConnectionTimeBeforeGameStart { get; }

        /// <summary>
        /// Check to start a connection if the game start time is within the connection time before game start.
        /// </summary>
        /// <param name="gameStartTimeUtc">Game start time UTC</param>
        /// <returns></returns>
        public bool IsTimeForConnectionStart(DateTime? gameStartTimeUtc) => 
            gameStartTimeUtc.HasValue && gameStartTimeUtc < DateTime.UtcNow + ConnectionTimeBeforeGameStart;

        /// <summary>
        /// Example: game at 15:00 with a 45-minute lead time gives 14:15.
        /// </summary>
        public DateTime GetConnectionStartTime(DateTime gameStartTimeUtc) => gameStartTimeUtc - ConnectionTimeBeforeGameStart;

        /// <summary>
        /// Example: game at 15:00, now 13:00, lead time 30 minutes gives 1.5 hours. The result
        /// turns negative once the connection start time has passed.
        /// </summary>
        public TimeSpan GetRemainingTimeTillConnectionStart(DateTime gameStartTimeUtc, DateTime utcNow) =>
            gameStartTimeUtc - utcNow - ConnectionTimeBeforeGameStart;
    }
}
