/*
 * Records the losing side of a jump ball, which hands possession to the opponent of the recorded
 * team.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal sealed class JumpBallLost : JumpBallResult
  {
    public JumpBallLost(int id, InitialJumpBall initialJumpBall, GameTime gameTime, Team team, int? playerId)
      : base(id, initialJumpBall, gameTime, team, playerId)
    {
    }

    public override ActionSubtype Reason => ActionSubtype.Lost;

    /// <summary>
    /// Null is rejected and the player must be active; the result tells whether the id differs from
    /// the current player.
    /// </summary>
    public override bool ValidatePlayerId(int? playerId)
    {
      if (playerId == null) throw new ArgumentNullException(nameof(playerId));

      CheckPlayerIsActive(playerId);

      return PlayerId != playerId;
    }

    public override TeamId? GetBallPosession()
    {
      return Team.Opponent.Id;
    }
  }
}
