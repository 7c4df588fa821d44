/*
 * Fixed hub operation timeouts: ten seconds for prematch and status queries, five seconds for
 * closing a game, and minutes for opening a game or PGE, submitting a PGE (ten) and taking over a
 * game.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs
{
    using System;

    internal static class TimeoutConstants
    {
        internal static readonly TimeSpan GetPrematchTimeout = TimeSpan.FromSeconds(10);

        internal static readonly TimeSpan GetStatusTimeout = TimeSpan.FromSeconds(10);

        internal static readonly TimeSpan OpenGameTimeout = TimeSpan.FromMinutes(5);

        internal static readonly TimeSpan CloseGameTimeout = TimeSpan.FromSeconds(5);

        internal static readonly TimeSpan OpenPgeTimeout = TimeSpan.FromMinutes(5);

        internal static readonly TimeSpan SubmitPgeTimeout = TimeSpan.FromMinutes(10);

        internal static readonly TimeSpan GameTakeoverTimeout = TimeSpan.FromMinutes(5);
    }
}
