/*
 * Steal credited to the opponent of the team that committed the turnover, sharing the turnover's
 * game time and naming the turnover as its parent.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal class Steal : PlayerGameAction
  {
    public override ActionType Type => ActionType.Steal;

    public override GameTime GameTime => Turnover.GameTime;

    public override Team Team => Turnover.Team.Opponent;

    public Turnover Turnover { get; }

    public Steal(int id, Turnover turnover)
      : base(id)
    {
      Guard.ArgumentNotNull(turnover, nameof(turnover));

      Turnover = turnover;
    }

    /// <summary>
    /// Null is rejected and the player must be active; true means the id differs from the current
    /// one.
    /// </summary>
    public override bool ValidatePlayerId(int? playerId)
    {
      if (playerId == null) throw new ArgumentNullException(nameof(playerId));

      CheckPlayerIsActive(playerId);

      return PlayerId != playerId;
    }

    public override GameAction GetParent()
    {
      return Turnover;
    }
  }
}
