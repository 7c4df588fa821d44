/*
 * Holds one set of player ids per team, addressed by TeamId; any other id throws
 * ArgumentOutOfRangeException on both read and write.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal class PlayerSetPair
  {
    private ReadOnlySet<int> team1Set = new ReadOnlySet<int>();
    private ReadOnlySet<int> team2Set = new ReadOnlySet<int>();

    public ReadOnlySet<int> this[TeamId teamId]
    {
      get
      {
        if (teamId == TeamId.Team1)
        {
          return team1Set;
        }

        if (teamId == TeamId.Team2)
        {
          return team2Set;
        }

        throw new ArgumentOutOfRangeException(nameof(teamId));
      }
      set
      {
        // Null is rejected here, while Reset replaces null with an empty set, so neither slot is
        // ever null.
        Guard.ArgumentNotNull(value, nameof(value));

        if (teamId == TeamId.Team1)
        {
          team1Set = value;
        } 
        else if (teamId == TeamId.Team2)
        {
          team2Set = value;
        }
        else
        {
          throw new ArgumentOutOfRangeException(nameof(teamId));
        }
      }
    }
    
    /// <summary>
    /// Takes each team's PlayersOnCourt by reference, so the pair shares those set instances rather
    /// than copying their contents.
    /// </summary>
    public void CopyFrom(Team team1, Team team2)
    {
      Reset(team1.PlayersOnCourt, team2.PlayersOnCourt);
    }

    public void CopyFrom(PlayerSetPair source)
    {
      Reset(source.team1Set, source.team2Set);
    }

    private void Reset(ReadOnlySet<int> set1, ReadOnlySet<int> set2)
    {
      team1Set = set1 ?? new ReadOnlySet<int>();
      team2Set = set2 ?? new ReadOnlySet<int>();
    }
  }
}
