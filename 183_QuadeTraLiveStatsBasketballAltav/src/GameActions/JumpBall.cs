/*
 * Base for jump ball actions, holding an editable game time and leaving the reason to subclasses.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal abstract class JumpBall : GameAction
  {
    private readonly GameActionTime gameTime;

    public sealed override GameTime GameTime => gameTime;

    public override ActionType Type => ActionType.JumpBall;

    protected JumpBall(int id, GameTime gameTime)
      : base(id)
    {
      Guard.ArgumentNotNull(gameTime, nameof(gameTime));
      // The cast fails with InvalidCastException unless the time is a GameActionTime, which
      // SetGameClockTime needs in order to change the clock.
      this.gameTime = (GameActionTime) gameTime;
    }

    public void SetGameClockTime(TimeSpan value)
    {
      gameTime.SetGameClockTime(value);
    }

    public abstract ActionSubtype Reason { get; }
  }
}
