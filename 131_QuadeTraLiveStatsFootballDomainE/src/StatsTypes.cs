using System;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// The statistics whose capture can be marked unreliable, combined as flags. NoStats is
    /// another name of None; RedCard, YellowCard and Time of CardRed, CardYellow and GameTime.
    /// </summary>
    [Flags]
    public enum StatsTypes
    {
        None = 0,
        Score = 1,
        CardYellow = 2,
        CardRed = 4,
        Corner = 8,
        GameTime = 16,
        NoStats = None,
        YellowCard = CardYellow,
        RedCard = CardRed,
        Time = GameTime
    }
}
