/*
 * Event arguments for a changed scoreboard page; Page is nullable, so it may hold no page, which
 * differs from ScoreboardPage.None.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Scoreboard
{
    public class ScoreboardDisplayPageChangedEventArgs: EventArgs
    {
        public ScoreboardPage? Page { get; }

        public ScoreboardDisplayPageChangedEventArgs(ScoreboardPage? page)
        {
            Page = page;
        }
    }
}
