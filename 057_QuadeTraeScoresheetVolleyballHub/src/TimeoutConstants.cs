/*
 * Fixed time limits for hub operations. GameHub passes them to a CancellationTokenSource:
 * OpenGameTimeout (five minutes) for creating or opening games and GetPrematchTimeout (ten
 * seconds) for refreshing prematch players.
 */
using System;

namespace QuadeTra.eScoresheet.Volleyball.Hubs
{
    internal static class TimeoutConstants
    {
        internal static readonly TimeSpan GetPrematchTimeout = TimeSpan.FromSeconds(10);
        internal static readonly TimeSpan OpenGameTimeout = TimeSpan.FromMinutes(5);
        internal static readonly TimeSpan OpenPgeTimeout = TimeSpan.FromMinutes(5);
        internal static readonly TimeSpan SubmitPgeTimeout = TimeSpan.FromMinutes(10);
        internal static readonly TimeSpan GameTakeoverTimeout = TimeSpan.FromMinutes(5);
    }
}
