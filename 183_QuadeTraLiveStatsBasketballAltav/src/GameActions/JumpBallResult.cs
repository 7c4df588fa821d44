/*
 * Shared base for the won and lost jump ball outcomes, each bound to a required team, an optional
 * player and the initial jump ball it resolves.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal abstract class JumpBallResult : JumpBall, IGameActionWithPlayer, IGameActionTimeEdit
  {
    public abstract bool ValidatePlayerId(int? playerId);

    public override Team Team { get; }

    public InitialJumpBall InitialJumpBall { get; }
    public int? PlayerId { get; set; }

    public bool PlayerShouldBeOnCourt => true;

    protected JumpBallResult(int id, InitialJumpBall initialJumpBall, GameTime gameTime, Team team, int? playerId)
      : base(id, gameTime)
    {
      Guard.ArgumentNotNull(team, nameof(team));
      Guard.ArgumentNotNull(initialJumpBall, nameof(initialJumpBall));

      Team = team;
      PlayerId = playerId;
      this.InitialJumpBall = initialJumpBall;
    }

    /// <summary>
    /// The initial jump ball is reported as parent, linking each outcome to the jump ball it
    /// resolves.
    /// </summary>
    public override GameAction GetParent()
    {
      return InitialJumpBall;
    }
  }
}
