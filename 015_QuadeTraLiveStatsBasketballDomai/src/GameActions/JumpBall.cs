/*
 * Common base for jump-ball actions. It fixes the action type to JumpBall and keeps a non-null
 * game time whose clock part can be replaced. GameTime is sealed, so subclasses cannot supply
 * their own.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal abstract class JumpBall : GameAction
    {
        private GameTime _gameTime;

        public sealed override GameTime GameTime => _gameTime;
        public override ActionType Type => ActionType.JumpBall;

        protected JumpBall(int id, GameTime gameTime) : base(id)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            _gameTime = gameTime;
        }

        public void SetGameClockTime(TimeSpan? value)
        {
            _gameTime = _gameTime.SetGameClockTime(value);
        }
    }
}
