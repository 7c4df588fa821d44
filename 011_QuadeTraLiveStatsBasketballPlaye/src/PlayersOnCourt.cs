using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;

public class PlayersOnCourt
{
    public long[] Team1 { get; internal set; }
    public long[] Team2 { get; internal set; }
    public PlayersOnCourt(long[] team1, long[] team2)
    {
        // The arrays are stored by reference, so changes the caller makes to them show through
        // Team1 and Team2.
        Team1 = team1;
        Team2 = team2;
    }

    public long[] this[TeamIdDto teamId]
    {
        get
        {
            switch (teamId)
            {
                case TeamIdDto.Team1:
                    return Team1;
                case TeamIdDto.Team2:
                    return Team2;
                default:
                    // Any TeamIdDto value other than Team1 or Team2, including an undefined value
                    // cast from an integer, ends up here and throws.
                    throw new ArgumentException(@"Team id must be team1 or team2");
            }
        }
    }
}
