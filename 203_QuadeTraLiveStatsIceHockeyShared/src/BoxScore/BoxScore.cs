/*
 * Holds a box score snapshot for one game: the teams keyed by TeamId, the three-star player ids
 * and the game details. It lets callers reach a team either by its home/away advantage or by its
 * TeamOne/TeamTwo key.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using QuadeTra.LiveStats.IceHockey.Domain.Shared;
  using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
  using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

  public class BoxScore
  {
    public BoxScore(
      IReadOnlyDictionary<TeamId, Team> teams,
      Guid[] threeStars,
      GameDetails gameDetails)
    {
      // ToDictionary builds a new dictionary, so adding or removing entries in the caller's
      // dictionary later does not change Teams; the Team objects themselves are shared. A null
      // teams argument throws ArgumentNullException.
      this.Teams = teams.ToDictionary(x => x.Key, x => x.Value);
      this.ThreeStars = threeStars;
      this.GameDetails = gameDetails;
    }

    public Dictionary<TeamId, Team> Teams { get; }

    /// <summary>
    /// Returns null when no team has Home advantage; if more than one does, the first in the
    /// dictionary's enumeration order wins. AwayTeam works the same way.
    /// </summary>
    public Team HomeTeam => Teams.Values.FirstOrDefault(x => x.TeamAdvantage == TeamAdvantage.Home);

    public Team AwayTeam => Teams.Values.FirstOrDefault(x => x.TeamAdvantage == TeamAdvantage.Away);

    /// <summary>
    /// Throws KeyNotFoundException when TeamId.TeamOne was not in the dictionary given to the
    /// constructor; TeamTwo behaves the same way.
    /// </summary>
    public Team TeamOne => Teams[TeamId.TeamOne];

    public Team TeamTwo => Teams[TeamId.TeamTwo];

    public Guid[] ThreeStars { get; set; }

    public GameDetails GameDetails { get; set; }
  }
}
